/*
 * Gives each test a private temp folder seeded with a copy of the files in the data folder beside
 * the test assembly. It also builds .docx templates from the unzipped template tree, runs
 * executables under mono, and reads back the paragraphs of produced documents and the newest log.
 * Relative paths given to Cli and Run resolve against the private folder because Run uses it as
 * the working directory. Dispose removes the folder and swallows any error.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Xunit;

// The command line writes one shared log beside its assembly, so the runs take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LORRIRIA.Tests
{
    /// <summary>A scratch folder with the test data; the template is zipped from data/template.</summary>
    public class TestData : IDisposable
    {
        /// <summary>
        /// The test assembly's base folder, where CommandLineTool.exe, the data folder and the Log
        /// folder are looked for.
        /// </summary>
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string Data = Path.Combine(Bin, "data");
        /// <summary>
        /// A fresh GUID per instance keeps each test's folder apart from others and from leftovers.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "lorriria-" + Guid.NewGuid().ToString("N"));

        public TestData()
        {
            Directory.CreateDirectory(Dir);
            // Only top-level files are copied, not subfolders such as data/template, so Template
            // reads the tree from Data directly.
            foreach (string f in Directory.GetFiles(Data))
            {
                File.Copy(f, Path.Combine(Dir, Path.GetFileName(f)));
            }
        }

        /// <summary>
        /// Only joins the name onto Dir; it creates nothing and does not check that the file
        /// exists.
        /// </summary>
        public string this[string name] { get { return Path.Combine(Dir, name); } }

        /// <summary>Zips the template; extra document variables are added to (or replace) its own.</summary>
        public string Template(params string[] nameValue)
        {
            // An empty edits array makes the edit loop in the other overload do nothing.
            return Template(new string[0], nameValue);
        }

        /// <summary>As Template, with each (old, new) pair of edits replaced in word/document.xml first.</summary>
        public string Template(string[] edits, params string[] nameValue)
        {
            // A random six-hex-digit name, so several templates can be built in one folder.
            string path = this["t" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".docx"];
            string root = Path.Combine(Data, "template");
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                foreach (string f in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
                {
                    // Zip entry names are paths relative to root with forward slashes; e.g.
                    // root\word\document.xml becomes "word/document.xml".
                    string entry = f.Substring(root.Length + 1).Replace('\\', '/');
                    string text = File.ReadAllText(f);
                    // Edits are read in pairs, old then new, so the array must have an even
                    // length; they apply only to word/document.xml.
                    for (int i = 0; entry == "word/document.xml" && i < edits.Length; i += 2)
                    {
                        text = text.Replace(edits[i], edits[i + 1]);
                    }
                    if (entry == "word/settings.xml")
                    {
                        StringBuilder vars = new StringBuilder();
                        for (int i = 0; i < nameValue.Length; i += 2)
                        {
                            // Any existing self-closing docVar with this name is removed first, so
                            // a given name replaces the template's own value instead of
                            // duplicating it.
                            text = System.Text.RegularExpressions.Regex.Replace(text, "<w:docVar w:name=\"" + nameValue[i] + "\"[^>]*/>", "");
                            // The value is XML-escaped and newlines become &#10; so they survive
                            // inside the attribute; e.g. "a<b\nc" is written as "a&lt;b&#10;c".
                            vars.AppendFormat("<w:docVar w:name=\"{0}\" w:val=\"{1}\"/>", nameValue[i], System.Security.SecurityElement.Escape(nameValue[i + 1]).Replace("\n", "&#10;"));
                        }
                        // New variables go just before the closing tag; if settings.xml has no
                        // docVars element, the replace finds nothing and no variable is added.
                        text = text.Replace("</w:docVars>", vars + "</w:docVars>");
                    }
                    // Every file is read and written as text, so the template tree must hold only
                    // text files.
                    using (StreamWriter w = new StreamWriter(zip.CreateEntry(entry).Open()))
                    {
                        w.Write(text);
                    }
                }
            }
            return path;
        }

        /// <summary>Runs the command line under mono; returns its standard output.</summary>
        public string Cli(params string[] args)
        {
            return Run(Path.Combine(Bin, "CommandLineTool.exe"), args);
        }

        public string Run(string exe, params string[] args)
        {
            return RunIn(Dir, exe, args);
        }

        public string RunIn(string workDir, string exe, params string[] args)
        {
            // Each argument is wrapped in double quotes so that paths containing spaces stay one
            // argument.
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")));
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.WorkingDirectory = workDir;
            using (Process p = Process.Start(psi))
            {
                // Standard output is read to its end and standard error is drained and discarded
                // before waiting for the process to end.
                string output = p.StandardOutput.ReadToEnd();
                p.StandardError.ReadToEnd();
                p.WaitForExit();
                // A non-zero exit fails the calling test here, so callers only ever get the output
                // of runs that exited with 0.
                Assert.Equal(0, p.ExitCode);
                return output;
            }
        }

        /// <summary>The paragraphs of a .docx (table cells joined by " | ").</summary>
        public static List<string> Paragraphs(string docx)
        {
            using (WordprocessingDocument wd = WordprocessingDocument.Open(docx, false))
            {
                List<string> list = new List<string>();
                foreach (var e in wd.MainDocumentPart.Document.Body.ChildElements)
                {
                    // A table becomes a single entry with its cells' text joined by " | "; cells
                    // come in document order.
                    if (e is W.Table) list.Add(string.Join(" | ", e.Descendants<W.TableCell>().Select(c => c.InnerText)));
                    else if (e is W.Paragraph) list.Add(Text(e));
                }
                return list;
            }
        }

        static string Text(DocumentFormat.OpenXml.OpenXmlElement paragraph)
        {
            // Text runs are concatenated and each break becomes "\n"; every other element adds
            // nothing, so tabs, for instance, are dropped.
            return string.Concat(paragraph.Descendants().Select(x => x is W.Text ? x.InnerText : x is W.Break ? "\n" : ""));
        }

        /// <summary>The paragraphs of a .docx that have the given paragraph style.</summary>
        public static List<string> Styled(string docx, string style)
        {
            using (WordprocessingDocument wd = WordprocessingDocument.Open(docx, false))
            {
                // Only paragraphs directly in the body are checked, so styled paragraphs inside
                // tables are not returned.
                return wd.MainDocumentPart.Document.Body.Elements<W.Paragraph>()
                    .Where(p => p.ParagraphProperties != null && p.ParagraphProperties.ParagraphStyleId != null && p.ParagraphProperties.ParagraphStyleId.Val == style)
                    .Select(p => Text(p)).ToList();
            }
        }

        public static string LastLog()
        {
            string dir = Path.Combine(Bin, "Log");
            // Takes the file with the latest write time in Bin/Log. The assembly attribute keeps
            // runs from overlapping, so this is the log of the run just made. Last() throws if the
            // folder is empty.
            return File.ReadAllText(Directory.GetFiles(dir).OrderBy(f => File.GetLastWriteTimeUtc(f)).Last());
        }

        public void Dispose()
        {
            // Every error, e.g. a file still held open, is swallowed so that cleanup cannot fail a
            // test.
            try { Directory.Delete(Dir, true); } catch { }
        }
    }
}
