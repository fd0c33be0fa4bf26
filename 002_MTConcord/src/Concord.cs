using System;
using System.Linq;
using System.Data;
using HstLib;

/// <summary>
/// Thin wrappers over CilLib. Numeric IDs arrive as strings: Convert.ToInt32 throws FormatException
/// on non-numeric text and turns null into 0.
/// </summary>
internal class Concord
{
    public static string ValidateDictator(string siteID, string dictatorID)
    {
        DictatorInfo dictator = new DictatorInfo();

        dictator.SiteID = Convert.ToInt32(siteID);
        dictator.DictatorID = Convert.ToInt32(dictatorID);

        int rc = CNGlobal.cLib.ValidateDictator(dictator);

        // Passes the library's result code back as text instead of as an int.
        return rc.ToString();
    }

    public static int DictatorScore(string dictatorID)
    {
        DictatorInfo dictator = new DictatorInfo();
        dictator.DictatorID = Convert.ToInt32(dictatorID);

        return CNGlobal.cLib.GetDictatorScore(dictator);
    }

    public static int RegisterDictator(string siteID, string clientDictatorID, string firstName, string lastName)
    {
        DictatorInfo dictator = new DictatorInfo();

        dictator.SiteID = Convert.ToInt32(siteID);
        dictator.ClientDictatorID = clientDictatorID;
        dictator.FirstName = firstName;
        dictator.LastName = lastName;

        //1 = Registration complete
        return CNGlobal.cLib.RegisterDictator(dictator);
    }

    public static Int64 SubmitJob(string siteID, string dictatorID, bool intraining, string clientJobID, int priority, int audioFormat, string docType, string voiceFileName)
    {
        DictatorInfo dictator = new DictatorInfo();
        JobInfo job = new JobInfo();

        dictator.SiteID = Convert.ToInt32(siteID);
        dictator.DictatorID = Convert.ToInt32(dictatorID);

        job.SiteID = Convert.ToInt32(siteID);
        // Returns 0 without contacting the service.
        if (String.IsNullOrEmpty(voiceFileName))
            return 0; //Error -64 - Failed to transfer audio file to Concord

        job.AudioSource = voiceFileName; //File that contains the raw sound data entered by the dictator.
        if (intraining)
        {
            // The training transcript is expected beside the audio with the same base name. The
            // path is upper-cased, e.g. "a\d1.wav" becomes "A\D1.XML", and every ".WAV" in the
            // path is replaced, not only the extension.
            string tstr = voiceFileName.ToUpper().Replace(".WAV", ".XML");
            job.FinalDocSource = tstr; // File that contains the optional equivalent manual transcription of JobInfo.wav_file.
        }
        else
        {
            job.FinalDocSource = String.Empty;
        }
        job.ClientJobID = clientJobID; // User defined tracking string. Use this where numbering other than SQL Server ID is desired.
        job.Priority = priority; //  Priority: Normal=100, Rush=500.
        job.AudioFormat = audioFormat; // Use WAV_FORMAT constant to denote WAV file or AUDIOFORMAT_SUPERB to denote high-quality mp3 file.
        job.Type = Convert.ToInt32(docType); // Use NOTE_REGULAR constant.
        job.bLegacy = false; //Indicates if a job came from the legacy system(true) or be submitted by ICIW(false).
        return CNGlobal.cLib.SubmitJob(dictator, job);
    }

    public static int DownloadDraft(string JobID, string fileName)
    {
        JobInfo job = new JobInfo();
        job.JobID = Convert.ToInt32(JobID);



        return CNGlobal.cLib.GetDraft(job, fileName);
    }

    public static int DeclineDraft(string JobID)
    {
        JobInfo job = new JobInfo();
        job.JobID = Convert.ToInt32(JobID);
        return CNGlobal.cLib.DeclineDraft(job);
    }


    public static int SendFinalDocument(string JobID, string fileName)
    {
        JobInfo job = new JobInfo();
        job.JobID = Convert.ToInt32(JobID);
        job.FinalDocSource = fileName; // contains the final doc

        return CNGlobal.cLib.SendFinalizedDocument(job); //ConcordResult
    }
    /// <summary>
    /// A null table gives "No Drafts". An empty table gives "". Each row overwrites the previous
    /// one, so only the last row's fields are returned, joined by " | ".
    /// </summary>
    public static string GetNextDraft()
    { 
        string cJobID = "";
        string cSiteID = "";
        string cDictatorID = "";
        string cAuthorID = "";
        string cClientJobID = "";

        string drafts = "";

        DataTable dt = CNGlobal.cLib.GetAvailableDrafts();
        if (dt == null)
            return "No Drafts";



        foreach (DataRow row in dt.Rows)
        {

            //  JobID, SiteID, DictatorID, AuthorID, ClientJobID

            cJobID = row.Field<string>(0);
            cSiteID = row.Field<string>(1);
            cDictatorID = row.Field<string>(2);
            cAuthorID = row.Field<string>(3);
            cClientJobID = row.Field<string>(4);

            drafts = cJobID + " | " + cSiteID + " | " + cDictatorID + " | " + cAuthorID + " | " + cClientJobID;
        }
        return drafts;
    }

    public static int SetVRMode(string dictatorID, bool SetEnabled )
    {
        DictatorInfo dictator = new DictatorInfo();
        dictator.DictatorID = Convert.ToInt32(dictatorID);

        if (SetEnabled)
           return CNGlobal.cLib.SetDictatorVRMode(dictator, CilLib.VRMode.VR_AUTHOR_ENABLED);
        else
           return CNGlobal.cLib.SetDictatorVRMode(dictator, CilLib.VRMode.VR_AUTHOR_DISABLED);
    }




}
