// Stand-in for HstLib.CilLib, the client of the voice-recognition web service. The service is
// kept in the folder that Config.BaseURL names:
//   account.txt                  UserName=, Password= of the one account the service knows
//   dictators/<DictatorID>.txt   SiteID, ClientDictatorID, FirstName, LastName, Score, VRMode
//   jobs/<JobID>/job.txt         SiteID, DictatorID, ClientJobID, Priority, AudioFormat, Type,
//                                Legacy, VR; the audio as audio.wav, a training text as training.xml
//   jobs/<JobID>/draft.xml       the recognised draft: recognition is the service's own work, so a
//                                draft is ready when this file has been put there
//   jobs/<JobID>/final.xml       the finalized document sent back
// Return codes are the service's: a positive value (an ID, a score, 1) for success, or a negative
// flag: -1 account, -2 group/dictator/job/draft, -4 site, -8 dictator, -16 dictator not at this
// site, -32 audio format, -64 audio transfer, -128 document type.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace HstLib
{
    public class CilLib
    {
        public enum VRMode
        {
            VR_AUTHOR_ENABLED,
            VR_AUTHOR_DISABLED
        }

        private Config m_Config;
        private string m_Folder;

        public CilLib(Config config)
        {
            m_Config = config;
            Uri uri;
            if (Uri.TryCreate(config.BaseURL, UriKind.Absolute, out uri) && uri.IsFile)
                m_Folder = uri.LocalPath;
            else
                m_Folder = config.BaseURL;
        }

        public int ValidateDictator(DictatorInfo dictator)
        {
            if (!SignedIn())
                return -1;
            Dictionary<string, string> d = Load(DictatorFile(dictator.DictatorID));
            if (d == null || d["SiteID"] != dictator.SiteID.ToString())
                return -2;
            return dictator.DictatorID;
        }

        public int GetDictatorScore(DictatorInfo dictator)
        {
            if (!SignedIn())
                return -1;
            Dictionary<string, string> d = Load(DictatorFile(dictator.DictatorID));
            if (d == null)
                return -2;
            return Int32.Parse(d["Score"]);
        }

        /// <summary>
        /// Returns the new dictator's ID.
        /// </summary>
        public int RegisterDictator(DictatorInfo dictator)
        {
            if (!SignedIn())
                return -1;
            if (dictator.SiteID <= 0)
                return -4;
            foreach (string file in Files("dictators", "*.txt"))
            {
                Dictionary<string, string> d = Load(file);
                if (d["SiteID"] == dictator.SiteID.ToString() && d["ClientDictatorID"] == dictator.ClientDictatorID)
                    return -8;
            }

            int id = NextID("dictators");
            Dictionary<string, string> record = new Dictionary<string, string>();
            record["SiteID"] = dictator.SiteID.ToString();
            record["ClientDictatorID"] = dictator.ClientDictatorID;
            record["FirstName"] = dictator.FirstName;
            record["LastName"] = dictator.LastName;
            record["Score"] = "0";
            record["VRMode"] = "1";
            Save(DictatorFile(id), record);
            return id;
        }

        /// <summary>
        /// Copies the audio (and a training text) to the service and returns the new job's ID.
        /// </summary>
        public long SubmitJob(DictatorInfo dictator, JobInfo job)
        {
            if (!SignedIn())
                return -1;
            if (job.SiteID <= 0)
                return -4;
            Dictionary<string, string> d = Load(DictatorFile(dictator.DictatorID));
            if (d == null)
                return -8;
            if (d["SiteID"] != job.SiteID.ToString())
                return -16;
            if (job.AudioFormat != 3 && job.AudioFormat != 5)
                return -32;
            if (job.Type <= 0)
                return -128;
            if (String.IsNullOrEmpty(job.AudioSource) || !File.Exists(job.AudioSource))
                return -64;

            int id = NextID("jobs");
            string folder = JobFolder(id);
            Directory.CreateDirectory(folder);
            File.Copy(job.AudioSource, Path.Combine(folder, "audio.wav"));
            if (!String.IsNullOrEmpty(job.FinalDocSource) && File.Exists(job.FinalDocSource))
                File.Copy(job.FinalDocSource, Path.Combine(folder, "training.xml"));

            Dictionary<string, string> record = new Dictionary<string, string>();
            record["SiteID"] = job.SiteID.ToString();
            record["DictatorID"] = dictator.DictatorID.ToString();
            record["ClientJobID"] = job.ClientJobID;
            record["Priority"] = job.Priority.ToString();
            record["AudioFormat"] = job.AudioFormat.ToString();
            record["Type"] = job.Type.ToString();
            record["Legacy"] = job.bLegacy.ToString();
            // A job of a dictator whose VR drafts are off gets no draft.
            record["VR"] = d["VRMode"];
            Save(Path.Combine(folder, "job.txt"), record);
            return id;
        }

        public int GetDraft(JobInfo job, string fileName)
        {
            if (!SignedIn())
                return -1;
            string draft = DraftFile(job.JobID);
            if (draft == null)
                return -2;
            try
            {
                File.Copy(draft, fileName, true);
            }
            catch (Exception)
            {
                return -4;
            }
            File.WriteAllText(Path.Combine(JobFolder(job.JobID), "downloaded"), DateTime.Now.ToString("s"));
            return 1;
        }

        public int DeclineDraft(JobInfo job)
        {
            if (!SignedIn())
                return -1;
            string draft = DraftFile(job.JobID);
            if (draft == null)
                return -2;
            File.Move(draft, Path.Combine(JobFolder(job.JobID), "declined.xml"));
            return 1;
        }

        /// <summary>
        /// Keeps the finalized document and sets the dictator's score: the share of the draft's
        /// words that the final document kept, averaged over the dictator's finalized jobs.
        /// </summary>
        public int SendFinalizedDocument(JobInfo job)
        {
            if (!SignedIn())
                return -1;
            string folder = JobFolder(job.JobID);
            Dictionary<string, string> record = Load(Path.Combine(folder, "job.txt"));
            if (record == null || String.IsNullOrEmpty(job.FinalDocSource) || !File.Exists(job.FinalDocSource))
                return -2;
            File.Copy(job.FinalDocSource, Path.Combine(folder, "final.xml"), true);

            int total = 0;
            int count = 0;
            foreach (string jobFile in Files("jobs", "job.txt"))
            {
                string jobFolder = Path.GetDirectoryName(jobFile);
                string draft = Path.Combine(jobFolder, "draft.xml");
                string final = Path.Combine(jobFolder, "final.xml");
                if (Load(jobFile)["DictatorID"] == record["DictatorID"] && File.Exists(draft) && File.Exists(final))
                {
                    total += Accuracy(File.ReadAllText(draft), File.ReadAllText(final));
                    count++;
                }
            }
            string dictatorFile = DictatorFile(Int32.Parse(record["DictatorID"]));
            Dictionary<string, string> dictator = Load(dictatorFile);
            if (dictator != null && count > 0)
            {
                dictator["Score"] = (total / count).ToString();
                Save(dictatorFile, dictator);
            }
            return 1;
        }

        /// <summary>
        /// Jobs whose draft is ready and not yet downloaded: JobID, SiteID, DictatorID, AuthorID
        /// (the client's dictator ID) and ClientJobID, all as text.
        /// </summary>
        public DataTable GetAvailableDrafts()
        {
            if (!SignedIn())
                return null;
            DataTable drafts = new DataTable("Drafts");
            foreach (string column in new string[] { "JobID", "SiteID", "DictatorID", "AuthorID", "ClientJobID" })
                drafts.Columns.Add(column, typeof(string));

            foreach (string jobFile in Files("jobs", "job.txt"))
            {
                string jobFolder = Path.GetDirectoryName(jobFile);
                if (!File.Exists(Path.Combine(jobFolder, "draft.xml")) || File.Exists(Path.Combine(jobFolder, "downloaded")))
                    continue;
                Dictionary<string, string> job = Load(jobFile);
                Dictionary<string, string> dictator = Load(DictatorFile(Int32.Parse(job["DictatorID"])));
                drafts.Rows.Add(Path.GetFileName(jobFolder), job["SiteID"], job["DictatorID"],
                    dictator == null ? "" : dictator["ClientDictatorID"], job["ClientJobID"]);
            }
            return drafts;
        }

        /// <summary>
        /// Returns the mode now set: 1 enabled, 0 disabled.
        /// </summary>
        public int SetDictatorVRMode(DictatorInfo dictator, VRMode mode)
        {
            if (!SignedIn())
                return -1;
            string file = DictatorFile(dictator.DictatorID);
            Dictionary<string, string> d = Load(file);
            if (d == null)
                return -2;
            d["VRMode"] = mode == VRMode.VR_AUTHOR_ENABLED ? "1" : "0";
            Save(file, d);
            return Int32.Parse(d["VRMode"]);
        }

        private bool SignedIn()
        {
            Dictionary<string, string> account = Load(Path.Combine(m_Folder, "account.txt"));
            string userName, password;
            return account != null && account.TryGetValue("UserName", out userName) && account.TryGetValue("Password", out password)
                && userName == m_Config.UserName && password == m_Config.Password;
        }

        private string DictatorFile(int id)
        {
            return Path.Combine(Path.Combine(m_Folder, "dictators"), id + ".txt");
        }

        private string JobFolder(int id)
        {
            return Path.Combine(Path.Combine(m_Folder, "jobs"), id.ToString());
        }

        /// <summary>
        /// The job's draft, or null when none is ready (no job, VR off, or none recognised yet).
        /// </summary>
        private string DraftFile(int jobID)
        {
            Dictionary<string, string> job = Load(Path.Combine(JobFolder(jobID), "job.txt"));
            string draft = Path.Combine(JobFolder(jobID), "draft.xml");
            if (job == null || job["VR"] != "1" || !File.Exists(draft))
                return null;
            return draft;
        }

        private string[] Files(string folder, string pattern)
        {
            string path = Path.Combine(m_Folder, folder);
            if (!Directory.Exists(path))
                return new string[0];
            return Directory.GetFiles(path, pattern, SearchOption.AllDirectories);
        }

        private int NextID(string folder)
        {
            int max = 0;
            string path = Path.Combine(m_Folder, folder);
            Directory.CreateDirectory(path);
            foreach (string entry in Directory.GetFileSystemEntries(path))
            {
                int id;
                if (Int32.TryParse(Path.GetFileNameWithoutExtension(entry), out id) && id > max)
                    max = id;
            }
            return max + 1;
        }

        /// <summary>
        /// Percentage of the draft's words found in the final text (each final word used once).
        /// </summary>
        private static int Accuracy(string draft, string final)
        {
            char[] separators = " \t\r\n<>/=\".,;:!?".ToCharArray();
            string[] draftWords = draft.ToUpperInvariant().Split(separators, StringSplitOptions.RemoveEmptyEntries);
            List<string> finalWords = new List<string>(final.ToUpperInvariant().Split(separators, StringSplitOptions.RemoveEmptyEntries));
            if (draftWords.Length == 0)
                return 0;
            int kept = 0;
            foreach (string word in draftWords)
            {
                if (finalWords.Remove(word))
                    kept++;
            }
            return kept * 100 / draftWords.Length;
        }

        private static Dictionary<string, string> Load(string file)
        {
            if (!File.Exists(file))
                return null;
            Dictionary<string, string> record = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(file))
            {
                int pos = line.IndexOf('=');
                if (pos > 0)
                    record[line.Substring(0, pos)] = line.Substring(pos + 1);
            }
            return record;
        }

        private static void Save(string file, Dictionary<string, string> record)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in record)
                lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(file, lines.ToArray());
        }
    }
}
