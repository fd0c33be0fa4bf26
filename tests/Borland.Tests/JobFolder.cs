using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using SyteLio.Tests;
using Xunit;

namespace Borland.Tests
{
	/// <summary>
	/// A request folder for one test: the stand-in SyteLio server (stubs/CdsServer) on a free loopback
	/// port, seeded for the run, and a GlobalSettings.ini that points every service at it. Run starts
	/// a program on a request file the way the programs are started: mono &lt;exe&gt; &lt;request&gt; True.
	/// </summary>
	public sealed class JobFolder : IDisposable
	{
		/// <summary> One job in state PROCESSED with both documents, and one document model. </summary>
		public const string Seed = "<cds root=\"1.2.3\"><company id=\"1\"/>"
			+ "<job id=\"10\" externalId=\"CN10\" state=\"3\" expectedQuality=\"0.85\" documentId=\"11\">"
			+ "<editing>&lt;doc&gt;edited&lt;/doc&gt;</editing><typing>&lt;doc&gt;typed&lt;/doc&gt;</typing></job>"
			+ "<documentModel code=\"WT1\" codeSystem=\"WorktypeContext\" displayName=\"Letter\">&lt;documentModelObject&gt;m&lt;/documentModelObject&gt;</documentModel>"
			+ "</cds>";

		public readonly string Dir;
		private readonly CdsServerProcess server_;

		public JobFolder()
		{
			server_ = new CdsServerProcess(Seed);
			Dir = Path.Combine(Path.GetTempPath(), "borland-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(Dir);

			string url = server_.Url("");
			Write("GlobalSettings.ini", "[WelreVan]\r\n"
				+ "JobControl_WebService_URL=" + url + "JobControl\r\n"
				+ "AuthorSet_WebService_URL=" + url + "AuthorSet\r\n"
				+ "AuthorControl_WebService_URL=" + url + "AuthorControl\r\n"
				+ "CustomerSet_WebService_URL=" + url + "CustomerSet\r\n"
				+ "FacilitySet_WebService_URL=" + url + "FacilitySet\r\n"
				+ "DepartmentSet_WebService_URL=" + url + "DepartmentSet\r\n"
				+ "DocumentModel_WebService_URL=" + url + "DocumentModelRepository\r\n"
				+ "Media_WebService_URL=" + url + "MediaRepository\r\n"
				+ "UserName=user\r\nPassword=secret\r\nMM_Company_No=1.2.3:1\r\n");
		}

		public void Write(string name, string text)
		{
			File.WriteAllText(Dir + name, text);
		}

		public string Read(string name)
		{
			return File.ReadAllText(Dir + name);
		}

		/// <summary>
		/// Runs the program on the request file and waits until it has closed. On this shared machine
		/// the X display now and then refuses a connection; the form then fails before it touches
		/// any file, and the program is started again.
		/// </summary>
		public void Run(string exe, string request)
		{
			for (int attempt = 1; ; attempt++)
			{
				ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\" \"" + Dir + request + "\" True");
				psi.UseShellExecute = false;
				psi.RedirectStandardError = true;
				// A line logged before the program knows its folder goes to the working folder.
				psi.WorkingDirectory = Dir;
				Process program = Process.Start(psi);
				string errors = program.StandardError.ReadToEnd();
				Assert.True(program.WaitForExit(120000), exe + " did not finish");
				if (program.ExitCode != 0 && errors.IndexOf("Could not open display") >= 0 && attempt < 3)
					continue;
				Assert.True(program.ExitCode == 0, exe + " exited with " + program.ExitCode + ": " + errors);
				return;
			}
		}

		/// <summary> The keys of a .done file. </summary>
		public Dictionary<string, string> Done(string name)
		{
			Dictionary<string, string> keys = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(Dir + name))
			{
				int equals = line.IndexOf('=');
				if (equals > 0)
					keys[line.Substring(0, equals)] = line.Substring(equals + 1);
			}
			return keys;
		}

		/// <summary> The "service op" lines of the requests the server has answered so far. </summary>
		public List<string> Requests()
		{
			return server_.Lines();
		}

		public void Dispose()
		{
			server_.Dispose();
			Directory.Delete(Dir, true);
		}
	}
}
