// Stand-in for the host's helper program MTRSDHELPER.EXE. ObmeMex starts it from BIN with
// /SILENT and one of /PREVIEW, /CONCORDCLONE, /PREVIOUS, /CCLIST, /INSTRUCTIONS, /NOTES,
// /EXPANDTYPE, plus /LoginID= /Password= /ReportID= /FolderLocation= [/ScribeID=] [/FileName=]
// /Site=. Each call is written to <root>\system\logs\MTRSDHELPER\yyMMdd.LOG (<root> is the folder
// above BIN). /PREVIEW shows the RTF file (as text on the console with /SILENT, else in a window);
// /CONCORDCLONE copies the report's REPORTS row under a new report key. The other switches have
// nothing to change here and are only logged.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Advantage.Data.Provider;

namespace MTRSDHELPER
{
    static class Program
    {
        static string root;

        [STAThread]
        static int Main(string[] args)
        {
            root = Path.GetDirectoryName(Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory).TrimEnd(Path.DirectorySeparatorChar));
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            List<string> switches = new List<string>();
            foreach (string a in args)
            {
                int eq = a.IndexOf('=');
                if (eq > 0)
                {
                    values[a.Substring(1, eq - 1)] = a.Substring(eq + 1);
                }
                else
                {
                    switches.Add(a.TrimStart('/').ToUpper());
                }
            }
            string Get(string name) => values.ContainsKey(name) ? values[name] : "";

            bool silent = switches.Contains("SILENT");
            string action = switches.Find(s => s != "SILENT") ?? "";
            string detail = "";
            int rc = 0;
            try
            {
                if (action == "PREVIEW")
                {
                    string file = FindUserFile(Get("FolderLocation"), Get("FileName"));
                    RichTextBox rtb = new RichTextBox();
                    rtb.LoadFile(file, RichTextBoxStreamType.RichText);
                    detail = file + " " + rtb.Text.Replace("\n", " / ");
                    if (silent)
                    {
                        Console.WriteLine(rtb.Text);
                    }
                    else
                    {
                        Form f = new Form();
                        f.Text = "Print Preview - " + Get("ReportID");
                        rtb.Dock = DockStyle.Fill;
                        rtb.ReadOnly = true;
                        f.Controls.Add(rtb);
                        Application.Run(f);
                    }
                }
                else if (action == "CONCORDCLONE")
                {
                    detail = "new key " + CloneReport(Get("ScribeID"), Get("FolderLocation"), Get("ReportID"));
                }
            }
            catch (Exception ex)
            {
                detail = "ERROR " + ex.Message;
                rc = 1;
            }
            Log(string.Format("{0} ReportID={1} LoginID={2} Site={3} FolderLocation={4} {5}", action, Get("ReportID"), Get("LoginID"), Get("Site"), Get("FolderLocation"), detail));
            return rc;
        }

        /// <summary>
        /// The file in the user's private folder; /PREVIEW names no user, so each user's folder of
        /// that name is looked in.
        /// </summary>
        static string FindUserFile(string folder, string name)
        {
            foreach (string user in Directory.GetDirectories(Path.Combine(root, "system", "users")))
            {
                string file = Path.Combine(user, folder, name);
                if (File.Exists(file))
                {
                    return file;
                }
            }
            throw new FileNotFoundException("Not found: " + folder + " " + name);
        }

        /// <summary>
        /// Copies the REPORTS row of reportKey under a new key: the old key with "S" and the number
        /// of rows of its job.
        /// </summary>
        static string CloneReport(string scribe, string folder, string reportKey)
        {
            string location = Path.Combine(root, "system", "users", scribe, folder);
            using (AdsConnection conn = new AdsConnection("ServerType=LOCAL;Data Source = " + location))
            {
                conn.Open();
                AdsCommand select = new AdsCommand("SELECT * FROM REPORTS WHERE [REPORTKEY] = :key", conn);
                select.Parameters.Add(new AdsParameter("key", reportKey));
                DataTable table = new DataTable();
                new AdsDataAdapter(select).Fill(table);
                if (table.Rows.Count == 0)
                {
                    throw new InvalidOperationException("No report " + reportKey);
                }
                DataRow row = table.Rows[0];
                AdsCommand count = new AdsCommand("SELECT COUNT(*) FROM REPORTS WHERE [CNETJOB] = :job", conn);
                count.Parameters.Add(new AdsParameter("job", row["CNETJOB"]));
                string newKey = reportKey + "S" + Convert.ToInt32(count.ExecuteScalar());

                List<string> names = new List<string>();
                List<string> marks = new List<string>();
                AdsCommand insert = new AdsCommand("", conn);
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    names.Add("[" + table.Columns[i].ColumnName + "]");
                    marks.Add(":p" + i);
                    object value = table.Columns[i].ColumnName.ToUpper() == "REPORTKEY" ? newKey : row[i];
                    insert.Parameters.Add(new AdsParameter("p" + i, value));
                }
                insert.CommandText = "INSERT INTO REPORTS (" + string.Join(", ", names.ToArray()) + ") VALUES (" + string.Join(", ", marks.ToArray()) + ")";
                insert.ExecuteNonQuery();
                return newKey;
            }
        }

        static void Log(string line)
        {
            string folder = Path.Combine(root, "system", "logs", "MTRSDHELPER");
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, DateTime.Now.ToString("yyMMdd") + ".LOG"), DateTime.Now.ToString("HH:mm:ss") + " " + line + Environment.NewLine);
        }
    }
}
