/*
 * Builds a local test installation for ObmeMex. It copies the built program files into root/BIN,
 * writes ADS.ini, creates the tables a schema script names in their mapped folders, fills them
 * with sample rows, and writes a report XML plus an audio file. Make drives everything, and the
 * folder dictionary it builds must hold every placeholder name the schema's folder lines use. Each
 * table creation and insert opens its own local connection through Run, so no connection is shared
 * between statements. Args returns start switches that match the constants used for the report
 * rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Advantage.Data.Provider;

namespace ObmeMexSample
{
    /// <summary>
    /// Makes a tree ObmeMex starts on: scribe S1, site A1, private folder P1, report key K100 of
    /// job J100 (report JOB100.XML, audio J100.CVF). The root's absolute path must be upper case, as
    /// ObmeMex upper-cases the folder it starts from.
    /// </summary>
    public static class SampleTree
    {
        public const string Scribe = "S1";
        public const string Site = "A1";
        public const string Private = "P1";
        public const string ReportKey = "K100";
        public const string XmlFile = "JOB100.XML";

        /// <summary>
        /// This is the platform line separator, used both in ADS.ini and in multi-line column
        /// values such as FIELDS.
        /// </summary>
        static string N = Environment.NewLine;

        /// <summary>
        /// The start arguments for the sample report.
        /// </summary>
        public static string[] Args(string hostUrl)
        {
            return new string[] { "/SCRIBE=" + Scribe, "/SITE=" + Site, "/XMLLOCATION=" + Private, "/XMLFILE=" + XmlFile, "/RKEY=" + ReportKey, "/HOSTURL=" + hostUrl };
        }

        /// <summary>
        /// Creates the combined folder along with any missing parents, and leaves an existing
        /// folder as is, so repeated runs succeed.
        /// </summary>
        public static string Dir(params string[] parts)
        {
            string d = Path.Combine(parts);
            Directory.CreateDirectory(d);
            return d;
        }

        /// <summary>
        /// Copies the program (and the helper, as MTRSDHELPER.EXE) from this program's folder to
        /// root/BIN and makes the tables, rows and files. searchUrl is the word-search link of SYS;
        /// workFolder is where ObmeMex looks for the audio (the application data folder's IxdeLio).
        /// </summary>
        public static void Make(string root, string searchUrl, string workFolder)
        {
            string bin = Dir(root, "BIN");
            // This is the folder of the running executable; its files are the ones copied, and the
            // schema is read from there too.
            string from = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string f in Directory.GetFiles(from))
            {
                string name = Path.GetFileName(f);
                // Skips the sample's own files, debug symbols and SQL scripts, so only the
                // remaining files land in BIN.
                if (name.StartsWith("ObmeMexSample") || name.EndsWith(".pdb") || name.EndsWith(".sql"))
                {
                    continue;
                }
                // Copies with overwrite, so rerunning refreshes BIN; only the helper's file name
                // is rewritten to an upper-case extension.
                File.Copy(f, Path.Combine(bin, name == "MTRSDHELPER.exe" ? "MTRSDHELPER.EXE" : name), true);
            }
            // Rewrites ADS.ini on every run, with a section whose RootPath is the root and whose
            // DataDictionaryName is fixed.
            File.WriteAllText(Path.Combine(bin, "ADS.ini"), "[ixdelio]" + N + "RootPath=" + root + N + "DataDictionaryName=ixdelioshared.add" + N);

            // Keys are the placeholder names written after "-- folder:" in the schema. The <host>
            // and <root> shared keys map to one folder, so tables declared for either land in the
            // same place.
            Dictionary<string, string> folders = new Dictionary<string, string>();
            folders["<root>/system/shared"] = Dir(root, "system", "shared");
            folders["<host>/system/shared"] = folders["<root>/system/shared"];
            folders["<host>/system/sites/<site>"] = Dir(root, "system", "sites", Site);
            folders["<root>/system/users/<scribe>"] = Dir(root, "system", "users", Scribe);
            folders["<root>/system/users/<scribe>/<private>"] = Dir(root, "system", "users", Scribe, Private);
            // ObmeMex upper-cases its root, and on loading a report the report folder's whole path, so
            // it reaches <root>/system/users and <root>/SYSTEM/USERS, one folder on Windows; links give
            // the upper-case names here. Root, scribe and private folder names are upper case already.
            Link(root, "SYSTEM", "system");
            // The link is made inside the real lower-case folder, so SYSTEM/USERS resolves through
            // both links to system/users.
            Link(Path.Combine(root, "system"), "USERS", "users");
            // Tables must exist before the inserts below. ApplySchema skips any table whose .ADT
            // file is already present, so a rerun does not fail on creation.
            ApplySchema(Path.Combine(from, "ObmeMex.schema.sql"), folders);

            string shared = folders["<root>/system/shared"];
            // Each Insert takes column and value pairs; the search link is searchUrl written after
            // the Web^ prefix.
            Insert(shared, "SYS", "MISC", "WORDSEARCHWEBSITE1=Web^" + searchUrl, "ABBREV", "Md=MD");
            Insert(shared, "SITES", "SITE", Site, "INCMARKER", "<INC HH:MM:SS>");
            Insert(shared, "USERS", "SCRIBE", Scribe, "LOGINID", "s1login", "NAME", "SAM SCRIBE");
            // The form's field list has one field name per line, and each name has a FIELDS row
            // below.
            string fields = string.Join(N, new string[] { "PTNAME,R", "MRUN", "ACCTNO", "BIRTHDT", "DOCTOR", "ADDRCODE", "ADDRESS", "DIAG", "CNETJOB" });
            Insert(shared, "FORMS", "FORMCODE", "HP", "SITE", Site, "DESC", "HISTORY AND PHYSICAL", "FIELDS", fields, "FONTNAME", "Tahoma");
            Insert(shared, "FORMS", "FORMCODE", "CON", "SITE", Site, "DESC", "CONSULTATION", "FIELDS", "PTNAME,R" + N + "DOCTOR", "FONTNAME", "Tahoma");
            Insert(shared, "FIELDS", "NAME", "PTNAME", "DBFIELD", "PTNAME", "LENGTH", 30, "PROMPT", "Patient Name", "MPIFIELD", "PTNAME");
            Insert(shared, "FIELDS", "NAME", "MRUN", "DBFIELD", "MRUN", "LENGTH", 12, "PROMPT", "Medical Record", "LOOKUPTBL", "MPI", "MPIFIELD", "MRUN");
            Insert(shared, "FIELDS", "NAME", "ACCTNO", "DBFIELD", "ACCTNO", "LENGTH", 12, "PROMPT", "Account", "LOOKUPTBL", "MPI", "MPIFIELD", "ACCTNO");
            Insert(shared, "FIELDS", "NAME", "BIRTHDT", "DBFIELD", "BIRTHDT", "LENGTH", 10, "PROMPT", "Birth Date");
            Insert(shared, "FIELDS", "NAME", "DOCTOR", "DBFIELD", "DOCTOR", "LENGTH", 10, "PROMPT", "Provider", "LOOKUPTBL", "DOCTORS");
            Insert(shared, "FIELDS", "NAME", "ADDRCODE", "DBFIELD", "ADDRCODE", "LENGTH", 10, "PROMPT", "Address Code", "LOOKUPTBL", "ADDRESS", "AUTOPOPNA", true);
            Insert(shared, "FIELDS", "NAME", "ADDRESS", "DBFIELD", "ADDRESS", "LENGTH", 60, "PROMPT", "Address");
            Insert(shared, "FIELDS", "NAME", "DIAG", "LENGTH", 10, "PROMPT", "Diagnosis", "LOOKUPTBL", "GENERIC", "GENDICT", "DIAG");
            Insert(shared, "FIELDS", "NAME", "CNETJOB", "DBFIELD", "CNETJOB", "LENGTH", 12, "PROMPT", "Job");
            // These codes are the DIAG group entries, one of which, HTN, the sample report stores
            // in USERFLDS.
            Insert(shared, "GENDICT", "SITE", Site, "GROUP", "DIAG", "CODE", "HTN", "DESC", "HYPERTENSION");
            Insert(shared, "GENDICT", "SITE", Site, "GROUP", "DIAG", "CODE", "DM", "DESC", "DIABETES");
            Insert(shared, "TEMPLATE", "TEMPLATE_ID", 1, "CODE", "NORMAL", "GROUP", "EXAM", "DESC", "NORMAL EXAM", "CONCORDTEXT", "Heart regular rhythm.", "SITE", Site, "INACTIVE", false);

            // DOCTORS, ADDRESS and MPI are the LOOKUPTBL names given to the DOCTOR, ADDRCODE, MRUN
            // and ACCTNO fields above.
            string site = folders["<host>/system/sites/<site>"];
            Insert(site, "DOCTORS", "DOCTOR", "D100", "LASTNAME", "SMITH", "DOCNAME", "JOHN SMITH MD");
            Insert(site, "DOCTORS", "DOCTOR", "D200", "LASTNAME", "JONES", "DOCNAME", "MARY JONES MD");
            Insert(site, "ADDRESS", "ADDRCODE", "AD1", "NAME", "CITY CLINIC", "ADDRESS1", "CITY CLINIC", "ADDRESS2", "100 MAIN ST", "CITY", "SPRINGFIELD", "STATE", "IL", "ZIP", "62701", "PHONE", "555-0100");
            Insert(site, "MPI", "FACILITY", "F1", "PTNAME", "DOE, JANE", "ACCTNO", "AC200", "MRUN", "MR200", "BIRTHDT", new DateTime(1980, 3, 4), "VISITDT", new DateTime(2026, 12, 1), "PATTYPE", "IN", "PATSERV", "MED", "LOCATION", "2W", "OTHERID", "OT2", "SEX", "F", "ADDRESS", "1 Main St^^Town^ST^12345");

            string user = folders["<root>/system/users/<scribe>"];
            // The row is dated with today's date, so each run writes a log row for that day.
            Insert(user, "LOG", "SERVERNAME", "SAMPLE", "DATE", DateTime.Today, "TIME", "00:00:00", "MSG", "sample tree made", "BAD", false);
            Insert(user, "EXPANDTYPE", "ABBREV", "hpi", "SHORTTEXT", "history of present illness", "KEEPFORMAT", false, "TEXT", "{\\rtf1\\ansi history of present illness}");

            // REPORTKEY, SITE and SCRIBE match the constants Args passes as /RKEY, /SITE and
            // /SCRIBE, and CNETJOB J100 matches the audio file name written below.
            string reports = folders["<root>/system/users/<scribe>/<private>"];
            Insert(reports, "REPORTS", "REPORTKEY", ReportKey, "CNETJOB", "J100", "ORIGJOB", "J099", "DOCTOR", "D100", "DOCNAME", "JOHN SMITH MD", "REPT_TYPE", "HP", "REPT_DESC", "HISTORY AND PHYSICAL",
                "PTNAME", "DOE, JOHN", "ACCTNO", "AC100", "MRUN", "MR100", "SITE", Site, "SCRIBE", Scribe, "DICTRECVDT", new DateTime(2026, 12, 10), "DICTRECVTM", "08:30", "BIRTHDT", new DateTime(1970, 5, 1), "AGE", "56", "USERFLDS", "DIAG=HTN");

            // The report XML is written in the private folder beside the REPORTS table, under the
            // name Args passes as /XMLFILE.
            File.WriteAllText(Path.Combine(reports, XmlFile), "<Report><Preamble>dictated by doctor smith</Preamble><Text>HISTORY OF PRESENT ILLNESS:\nThe patient reports chest pain for two days.\nPLAN:\nFollow up in one week.</Text></Report>");
            // The audio goes in workFolder, created if missing, and lasts two seconds, so its data
            // is 16,000 bytes.
            WriteWav(Path.Combine(Dir(workFolder), "J100.CVF"), 2);
        }

        /// <summary>
        /// This binds the POSIX symlink call from the C library, which returns 0 on success.
        /// </summary>
        [DllImport("libc")]
        static extern int symlink(string target, string linkPath);

        /// <summary>
        /// Makes folder/name a link to the folder target beside it, unless the name already names a
        /// folder (as it does where file names ignore case).
        /// </summary>
        static void Link(string folder, string name, string target)
        {
            // An existing entry of that name skips creation, such as an earlier link or, on a
            // case-insensitive file system, the lower-case folder itself. A non-zero symlink
            // result throws. The target is relative, so the link resolves against folder.
            if (!Directory.Exists(Path.Combine(folder, name)) && symlink(target, Path.Combine(folder, name)) != 0)
            {
                throw new IOException("cannot link " + Path.Combine(folder, name) + " to " + target);
            }
        }

        /// <summary>
        /// Runs each CREATE TABLE of the schema in the folder its "-- folder:" line names.
        /// </summary>
        public static void ApplySchema(string schemaFile, Dictionary<string, string> folders)
        {
            // Set by each "-- folder:" line, this folder applies to every CREATE TABLE after it
            // until the next such line.
            string folder = null;
            foreach (string line in File.ReadAllLines(schemaFile))
            {
                if (line.StartsWith("-- folder:"))
                {
                    // Substring(10) drops the ten-character "-- folder:" prefix; the rest must be
                    // a key of folders, or the lookup throws KeyNotFoundException.
                    folder = folders[line.Substring(10).Trim()];
                }
                else if (line.StartsWith("CREATE TABLE") && !File.Exists(Path.Combine(folder, line.Split(' ')[2] + ".ADT")))
                {
                    // The table name is the third space-separated word, so "CREATE TABLE USERS ("
                    // is checked as USERS.ADT. The trailing semicolon is stripped, and only
                    // statements written on one line are seen.
                    Run(folder, line.TrimEnd(';'), new AdsParameter[0]);
                }
            }
        }

        /// <summary>
        /// Inserts one row: column and value pairs.
        /// </summary>
        public static void Insert(string folder, string table, params object[] pairs)
        {
            List<string> names = new List<string>();
            List<string> marks = new List<string>();
            List<AdsParameter> values = new List<AdsParameter>();
            // Walks the pairs two at a time, with column names at even indexes and values at odd
            // ones. An odd-length array makes pairs[i + 1] throw IndexOutOfRangeException.
            for (int i = 0; i < pairs.Length; i += 2)
            {
                // Brackets quote column names, so names that are SQL words, such as DESC, GROUP,
                // DATE and TIME, still parse.
                names.Add("[" + pairs[i] + "]");
                // Parameter names use the pair's index: the third pair becomes :p4, bound to the
                // value at index 5.
                marks.Add(":p" + i);
                values.Add(new AdsParameter("p" + i, pairs[i + 1]));
            }
            // Values travel as parameters, while the table and column names are joined into the
            // SQL text as given.
            Run(folder, "INSERT INTO " + table + " (" + string.Join(", ", names.ToArray()) + ") VALUES (" + string.Join(", ", marks.ToArray()) + ")", values.ToArray());
        }

        static void Run(string folder, string sql, AdsParameter[] values)
        {
            // Opens a fresh local connection per statement, with the folder as data source; the
            // using block closes it even when the command throws.
            using (AdsConnection conn = new AdsConnection("ServerType=LOCAL;Data Source = " + folder))
            {
                conn.Open();
                AdsCommand cmd = new AdsCommand(sql, conn);
                foreach (AdsParameter p in values)
                {
                    cmd.Parameters.Add(p);
                }
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A silent 8 kHz 8-bit mono WAV of the given seconds.
        /// </summary>
        public static void WriteWav(string path, int seconds)
        {
            // The sample is one byte at 8000 samples a second, so 2 seconds gives 16,000 data
            // bytes.
            int size = 8000 * seconds;
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                w.Write(Encoding.ASCII.GetBytes("RIFF"));
                // The RIFF chunk size is 36 header bytes after this field plus the data, giving
                // 16,036 for 2 seconds.
                w.Write(36 + size);
                w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                // Writes the fmt chunk length of 16, then format 1 (PCM) and a channel count of 1.
                w.Write(16);
                w.Write((short)1);
                w.Write((short)1);
                // Writes the sample rate then the byte rate, which are equal because each sample
                // is one byte in one channel.
                w.Write(8000);
                w.Write(8000);
                // Writes a block align of 1 byte and 8 bits per sample.
                w.Write((short)1);
                w.Write((short)8);
                w.Write(Encoding.ASCII.GetBytes("data"));
                w.Write(size);
                // Fills the data chunk with size zero bytes.
                w.Write(new byte[size]);
            }
        }
    }
}
