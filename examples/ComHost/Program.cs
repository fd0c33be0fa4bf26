/*
 * Exercises the converter through its COM interface in a fixed order: conversions before and after
 * a template is chosen, one with a plugin added and then removed, batch runs over the list file,
 * Cda objects built from five kinds of input, and at the end the Word instance is checked and shut
 * down. Each result is printed as returned, and the exit code is 0 once all calls finish, whatever
 * they returned.
 */
using System;
using System.IO;
using System.Xml;
using LORRIRIA;

namespace ComHostExample
{
	/// <summary>
	/// Does a COM client's part for LORRIRIA.ComCda2WordConverter: creates it by its ProgId and calls
	/// its methods on the paths given, printing what each returns.
	///   ComHost.exe template.docx report.xml cdaList.txt report.cds.xml outDir/
	/// </summary>
	class Program
	{
		static int Main(string[] args)
		{
			// Fewer than five paths print the usage and exit with 2; extra arguments are ignored.
			if (args.Length < 5)
			{
				Console.Error.WriteLine("usage: ComHost.exe <template> <cda> <cda list> <cds document> <output folder>");
				return 2;
			}
			string template = args[0], cda = args[1], list = args[2], cds = args[3], outDir = args[4];

			// Mono has no COM registry: the ProgId is looked up, then the class is made by its type name.
			Type type = null;
			try { type = Type.GetTypeFromProgID("LORRIRIA.ComCda2WordConverter"); } catch (Exception) { }
			// Without a registered ProgId the class is built by assembly and type name; that
			// CreateInstance gives an ObjectHandle, which Unwrap turns into the object.
			object instance = type != null ? Activator.CreateInstance(type)
				: Activator.CreateInstance("LORRIRIA.Com", "LORRIRIA.ComCda2WordConverter").Unwrap();
			IComCda2WordConverter converter = (IComCda2WordConverter)instance;

			// Called before chooseTemplate, and next on a missing file, to print what the
			// converter returns in those cases.
			Console.WriteLine("singleConvert (no template): " + converter.singleConvert(cda, Path.Combine(outDir, "early.docx"), null));
			Console.WriteLine("chooseTemplate: " + converter.chooseTemplate(template));
			Console.WriteLine("singleConvert (missing cda): " + converter.singleConvert(Path.Combine(outDir, "missing.xml"), Path.Combine(outDir, "missing.docx"), null));
			converter.setLogLevel(LogLevel.Debug);
			Console.WriteLine("setLogLevel: Debug");
			// The plugin is added only for the next singleConvert and removed again before the rtf
			// conversion.
			Console.WriteLine("addAdditionalPlugins: " + converter.addAdditionalPlugins("#blt#:createSectionsForPseudoSubSection"));
			Console.WriteLine("singleConvert: " + converter.singleConvert(cda, Path.Combine(outDir, "single.docx"), null));
			converter.removeAdditionalPlugins();
			Console.WriteLine("removeAdditionalPlugins: done");
			Console.WriteLine("singleConvert (rtf): " + converter.singleConvert(cda, Path.Combine(outDir, "single.rtf"), "rtf"));
			Console.WriteLine("batchConvert: " + converter.batchConvert(list, "doc", outDir));
			Console.WriteLine("batchConvertAndContatenate: " + converter.batchConvertAndContatenate(list, Path.Combine(outDir, "all.docx"), null));
			Console.WriteLine("singleConvertFromCds: " + converter.singleConvertFromCds(cds, Path.Combine(outDir, "cds.docx"), null));

			// fromFile is kept: it later goes through createSectionsForPseudoSubSection and then
			// singleConvert as a Cda rather than a path.
			Cda fromFile = converter.createCda(cda);
			Console.WriteLine("createCda(file): " + fromFile.getTitle());
			using (Stream stream = File.OpenRead(cda))
			{
				Console.WriteLine("createCda(stream): " + converter.createCda(stream).getTitle());
			}
			using (TextReader reader = File.OpenText(cda))
			{
				Console.WriteLine("createCda(text reader): " + converter.createCda(reader).getTitle());
			}
			using (XmlReader reader = XmlReader.Create(cda))
			{
				Console.WriteLine("createCda(xml reader): " + converter.createCda(reader).getTitle());
			}
			XmlDocument xd = new XmlDocument();
			xd.Load(cda);
			Console.WriteLine("createCda(xml document): " + converter.createCda(xd).getTitle());
			converter.createSectionsForPseudoSubSection(fromFile);
			Console.WriteLine("singleConvert (Cda): " + converter.singleConvert(fromFile, Path.Combine(outDir, "cda.docx"), null));

			Console.WriteLine("getWordInstance: " + (converter.getWordInstance() != null));
			converter.shutDownWord();
			Console.WriteLine("shutDownWord: done");
			return 0;
		}
	}
}
