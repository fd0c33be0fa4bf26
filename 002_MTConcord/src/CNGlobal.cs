/*
 * Holds process-wide state for a command-line tool that works with a Concord voice-recognition
 * service through HstLib, plus small string, date and logging helpers. Start-up is expected to
 * call InitializeEnvironmentVariables first, which derives every folder path from the working
 * directory and then builds cConfig and cLib from GlobalSettings.ini. GetCmdParam then fills the
 * mode and request fields from the arguments. DebugLog depends on gRoot_Path being set, because
 * each call rebuilds the log folder from it and appends to a per-day file.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions; //to use PCRE normal expressions
using System.Windows.Forms;
using HstLib;
//Config object 
//CilLib object

public class CNGlobal
{
    public const string etConcord = "CC";
    /// <summary>
    /// Built by GetGlobalSettings from the Concord section of GlobalSettings.ini; null until
    /// InitializeEnvironmentVariables has run, or if that read throws.
    /// </summary>
    public static Config cConfig;
    /// <summary>
    /// Client that the Concord wrapper methods call through; created from cConfig in the same step,
    /// so it is null in the same cases.
    /// </summary>
    public static CilLib cLib;


    /// <summary>
    /// Working directory, upper-cased and ending in a separator, e.g. "C:\APP\BIN\".
    /// </summary>
    public static string gBin_Path { get; set; }
    /// <summary>
    /// Everything before the first "\BIN" of gBin_Path plus a separator, e.g. "C:\APP\"; the other
    /// folder paths are built from it.
    /// </summary>
    public static string gRoot_Path { get; set; }
    public static string gHostRoot_Path { get; set; }
    public static string gDataDictionaryName { get; set; }
    public static string gHostRoot_ADS_Path { get; set; }
    public static string gPublic_Path { get; set; }
    public static string gShared_Path { get; set; }
    public static string gSystem_Path { get; set; }
    public static string gUsers_Path { get; set; }
    /// <summary>
    /// Overwritten from gRoot_Path on every log write.
    /// </summary>
    public static string gLogs_Path { get; set; }
    public static string gSites_Path { get; set; }
    public static string gVoicefile_Path { get; set; }
    public static string gVoiceRec_Path { get; set; }
    public static string gVR_Jobs_Path { get; set; }
    public static string gVR_Status_Path { get; set; }
    public static string gVR_Reviewed_Path { get; set; }
    public static string gVR_Rendering_Path { get; set; }

    /// <summary>
    /// Mode chosen by GetCmdParam: CREATE, CHECK, RENDER, ADAPT or DICTATORID, or empty when no
    /// mode switch was passed.
    /// </summary>
    public static string gStart { get; set; }
    public static bool gDebug { get; set; }
    public static bool gBypassLog { get; set; }
    public static int gExitCode { get; set; }
    public static bool NoParam { get; set; }

    /// <summary>
    /// Set from the /FILENAME argument by GetCmdParam; the site, author and name fields below are
    /// filled the same way.
    /// </summary>
    public static string cRequestFileName { get; set; }
    public static string cInProcessFileName { get; set; }
    public static string cDoneFileName { get; set; }
    public static string cVoiceFileName { get; set; }
    public static string cXMLFileName { get; set; }

    public static string cSiteID { get; set; }
    public static string cAuthor { get; set; }
    public static string cLastName { get; set; }
    public static string cFirstName { get; set; }

    public static string rProviderID { get; set; }
    public static string rReportGroup { get; set; }
    public static string rCNETJob { get; set; }
    public static string rSite { get; set; }
    public static string rScribe { get; set; }
    public static bool rTelephony { get; set; }
    public static string rAudioSampleRate { get; set; }
    public static string rDocPath { get; set; }
    public static string rDocName { get; set; }
    public static string ExceptCode { get; set; }
    public static string ExceptError { get; set; }

    public static string ADSSYS
    {
        get { return "ADSSYS"; }
    }

    public static string ADSPASSWORDREMOTE
    {
        get { return "ADS_REMOTE_PASSWORD_PLACEHOLDER"; }
    }
    public static string ADSPASSWORDLOCAL
    {
        get { return "ADS_LOCAL_PASSWORD_PLACEHOLDER"; }
    }

    /// <summary>
    /// Used as the last folder under system\voicerec, so gVoiceRec_Path ends in
    /// "system\voicerec\CONCORD\".
    /// </summary>
    public static string vcConcord
    {
        get { return "CONCORD"; }
    }

    public static string EncodeDecode(string str)
    { //This program will encode or decode a string
        // Code page 1252 maps every byte value to a character and back, so the XORed bytes survive
        // the trip through a string with the same length.
        System.Text.Encoding ascii = System.Text.Encoding.GetEncoding(1252); //Windows default encoding 


        byte[] key = ascii.GetBytes("ENCODE_DECODE_KEY_PLACEHOLDER");
        byte[] inb = ascii.GetBytes(str);
        byte[] result = new byte[inb.Length];

        for (int i = 0; i < inb.Length; i++)
        {
            // Each byte is XORed with the complement of a key byte, starting at key index 1 and
            // wrapping; XOR is its own inverse, so passing the result back in restores the input.
            // With a 3-byte key, input bytes 0, 1, 2, 3 use key bytes 1, 2, 0, 1.
            result[i] = (byte)(inb[i] ^ ~key[(i + 1) % key.Length]);
        }
        return ascii.GetString(result);
    }


    /// <summary>
    /// Doubles each single quote so the text can sit inside a quoted SQL literal, e.g. O'Neil
    /// becomes O''Neil; a null argument throws NullReferenceException.
    /// </summary>
    public static string StrAddAP(string strg)
    { //make a string compatible
        return strg = strg.Replace("'", "''");
    }
    /// <summary>
    /// Returns null when the text can't be parsed under the current culture.
    /// </summary>
    public static string FormatDateField(string aDateTime)
    {//formatting Date Field to MM/dd/yyy
        string cnvDateTime = null;
        DateTime cnvDT = DateTime.Now;
        try
        {
            cnvDT = Convert.ToDateTime(aDateTime);
            cnvDateTime = cnvDT.ToString("MM/dd/yyyy");
        }
        catch
        {

        }
        return cnvDateTime;
    }
    /// <summary>
    /// The "/" in the custom format is replaced by the current culture's date separator, so the
    /// output differs between cultures.
    /// </summary>
    public static string FormatDateField(DateTime aDateTime)
    {//formatting Date Field to MM/dd/yyy
        string cnvDateTime = null;
        try
        {
            cnvDateTime = aDateTime.ToString("MM/dd/yyyy");
        }
        catch
        {

        }
        return cnvDateTime;
    }

    /// <summary>
    /// Falls back to the current local time instead of failing when the text won't parse.
    /// </summary>
    public static DateTime StringToDateField(string aDateTime)
    {
        DateTime dtDateTime = DateTime.Now;
        try
        {
            dtDateTime = Convert.ToDateTime(aDateTime);
        }
        catch
        {

        }
        return dtDateTime;
    }


    /// <summary>
    /// Unparsable or null input leaves value at 0, giving "0.00"; otherwise it rounds to two
    /// places, e.g. "3.456" gives "3.46".
    /// </summary>
    public static string FormatDouble(string sValue)
    {
        double value = 0;
        Double.TryParse(sValue, out value);
        return value.ToString("0.00");
    }
    /// <summary>
    /// TryParse sets value to 0 on failure, so "abc" or null gives "0"; surrounding spaces are
    /// allowed, so " 42 " gives "42".
    /// </summary>
    public static string FormatInt(string sValue)
    {
        int value;
        Int32.TryParse(sValue, out value);
        return value.ToString();
    }
    /// <summary>
    /// Returns the first whole line starting with CodeToFind, ignoring case, e.g. "def" in
    /// "ABC=1\r\nDEF=2" gives "DEF=2"; "" when the memo is empty or nothing matches. An empty
    /// CodeToFind matches the first line.
    /// </summary>
    public static string ReadMemoField(string CodeToFind, string MemoField)
    {
        if (String.IsNullOrEmpty(MemoField))
            return "";

        string[] MemoList = Regex.Split(MemoField, Environment.NewLine);

        foreach (string element in MemoList)
        {
            if (element.StartsWith(CodeToFind, StringComparison.CurrentCultureIgnoreCase))
                return element;
        }
        return "";
    }

    /// <summary>
    /// piece is 1-based: "A|B|C" with piece 2 gives "B"; 0 or a number past the field count throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static string ParseStringIntoFields(string MemoField, int piece)
    {
        if (String.IsNullOrEmpty(MemoField))
            return "";

        char[] seperator = { '|' };
        string[] strlist = MemoField.Split(seperator);

        return strlist[piece - 1];

    }

    /// <summary>
    /// Returns the upper-cased text after the first "=" of the matching line, e.g. "vr=yes" gives
    /// "YES"; "" when nothing matches or the line ends in "=". Without "=", pos is -1 and the whole
    /// line comes back.
    /// </summary>
    public static string GetMiscDataFromMemoField(string CodeToFind, string MemoField)
    {
        string str = ReadMemoField(CodeToFind, MemoField).ToUpper();
        if (str == "")
            return "";

        int slen = str.Length;
        int pos = str.IndexOf("=");
        if (slen == pos + 1)
            return "";

        return str.Substring(pos + 1);
    }

    /// <summary>
    /// Case-insensitive exact match against a newline-separated list of codes; null for either
    /// argument throws.
    /// </summary>
    public static bool ValidSiteCode(string sitecode, string sitecodes)
    { //used for site wild card for all sites
        sitecode = sitecode.ToUpper();
        string[] qs = Regex.Split(sitecodes, Environment.NewLine);
        foreach (string SiteCode in qs)
        {
            if (sitecode == SiteCode.ToUpper())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Takes the text after the first "=" up to the first comma, e.g. "/SITE=12,A" gives "12" and
    /// "/SITE=" gives "". Without "=", pos is -1, so "/DEBUG" gives "/DEBUG".
    /// </summary>
    public static string GetPiece(string str)
    {
        int slen = str.Length;
        int pos = str.IndexOf("=");
        if (slen == pos + 1)
            return "";

        string tStr = str.Substring(pos + 1);

        string[] split = tStr.Split(',');

        if (split.Length > 0)
            return split[0];
        else
            return str.Substring(pos + 1);

    }

    public static string GetPieceSecondHalf(string str)
    {
        int pos = str.IndexOf("=");
        return str.Substring(pos + 1);
    }

    /// <summary>
    /// Needs an "="; without one the length is -1 and Substring throws ArgumentOutOfRangeException.
    /// </summary>
    public static string GetPieceFirstHalf(string str)
    {
        int pos = str.IndexOf("=");
        return str.Substring(0, pos);
    }
    /// <summary>
    /// Every call writes a time-stamped line to the daily log file; when both is set the message
    /// also goes to CNData's table log, with severe choosing LogTableSevere over LogTableFYI.
    /// </summary>
    public static void DebugLog(string message, bool both, bool severe)
    {
        gDebug = true; //for now always turnon debug mode

        if (gDebug)
        {
            RecordLogInformation(message, true);
            if (both == true)
            {
                if (severe == true)
                    CNData.LogTableSevere(message);
                else
                    CNData.LogTableFYI(message);
            }
        }
    }
    /// <summary>
    /// These overloads default severe, then both, to false, so they log to the file only.
    /// </summary>
    public static void DebugLog(string message, bool both)
    {
        DebugLog(message, both, false);
    }
    public static void DebugLog(string message)
    {
        DebugLog(message, false);
    }

    
    private static void RecordLogInformation(string message, bool AddDateStamp)
    {
        string msg;
        if (AddDateStamp)
            msg = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + " - ";
        else
            msg = "";

        // With gRoot_Path still null, Path.Combine throws ArgumentNullException, so logging works
        // only after InitializeEnvironmentVariables.
        gLogs_Path = System.IO.Path.Combine(gRoot_Path, "system", "logs", "MTCONCORD") + System.IO.Path.DirectorySeparatorChar;


        // One file per day named yyMMdd.LOG; the appending StreamWriter creates it on first write.
        string LogFileName = DateTime.Now.ToString("yyMMdd") + ".LOG";
        string Path = gLogs_Path;
        string logFilePath = System.IO.Path.Combine(Path, LogFileName);
        
        // The result is ignored, so if the folder can't be made the StreamWriter below throws
        // instead.
        VerifyFileExists(LogFileName, Path);

        using (StreamWriter sw = new StreamWriter(logFilePath, true))
        {
            sw.WriteLine(msg + message);
        }
    }

    /// <summary>
    /// Creates only the directory, never the file, and only when both are missing; returns false
    /// only when creation throws.
    /// </summary>
    public static bool VerifyFileExists(string LogFileName, string FileLocation)
    {
        string logFilePath = Path.Combine(FileLocation, LogFileName);
        bool success = true;
        try
        {
            //Create diretory if it doesn't exist
            if (!(File.Exists(logFilePath)) && !(Directory.Exists(FileLocation)))
                Directory.CreateDirectory(FileLocation);
        }
        catch (Exception)
        {
            success = false;
        }
        return success;
    }
    public static void InitializeEnvironmentVariables()
    {
        string iniFile;

        gDebug = false;
        gBypassLog = false;

        // Stays ERROR_UNKNOWN until a real result is stored.
        gExitCode = ConcordResult.ERROR_UNKNOWN; //999
        gBin_Path = AddSlash(Environment.CurrentDirectory.ToUpper());

        // Keeps what precedes the first "\BIN", e.g. "C:\APP\BIN\" gives "C:\APP\"; with no "\BIN"
        // IndexOf returns -1 and Substring throws.
        int position = gBin_Path.IndexOf(Path.DirectorySeparatorChar + "BIN");
        gRoot_Path = gBin_Path.Substring(0, position) + Path.DirectorySeparatorChar;

        iniFile = gBin_Path + "ADS.ini";
        IniFile cbFile = new IniFile(iniFile);

        gHostRoot_Path = gRoot_Path;

        gDataDictionaryName = cbFile.GetString("ixdelio", "DataDictionaryName", "ixdelioshared.add");

        gHostRoot_ADS_Path = gHostRoot_Path + "system\\shared\\" + gDataDictionaryName;
        gPublic_Path = gHostRoot_Path + "public\\";
        gSystem_Path = gHostRoot_Path + "system\\";
        gShared_Path = gHostRoot_Path + "system\\shared\\";
        gUsers_Path = gHostRoot_Path + "system\\users\\";
        gSites_Path = gHostRoot_Path + "system\\sites\\";
        gVoicefile_Path = gHostRoot_Path + "system\\voice\\";
        gVoiceRec_Path = Path.Combine(gHostRoot_Path, "system", "voicerec", vcConcord) + Path.DirectorySeparatorChar;
        gVR_Jobs_Path = gVoiceRec_Path + "Jobs\\";
        gVR_Status_Path = gVoiceRec_Path + "Status\\";
        gVR_Reviewed_Path = gVoiceRec_Path + "Reviewed\\";
        gVR_Rendering_Path = gVoiceRec_Path + "Rendering\\";

        // Must follow the path setup because GlobalSettings.ini is read from gVoiceRec_Path.
        GetGlobalSettings();
    }

    /// <summary>
    /// On any exception the user sees a message box and the error is logged to file and table as
    /// severe; cConfig and cLib can then stay null, and the caller ignores the returned flag.
    /// </summary>
    private static bool GetGlobalSettings()
    {
        bool success = true;

        try
        {
            IniFile cbFile = new IniFile(gVoiceRec_Path + "GlobalSettings.ini");
            string userName = cbFile.GetString("Concord", "UserName", "username");
            string passWord = cbFile.GetString("Concord", "Password", "password");
            string baseURL = cbFile.GetString("Concord", "BaseURL", "http://url");
           
            cConfig = new Config(userName, passWord, baseURL);
            cLib = new CilLib(cConfig);
        }
        catch (Exception ex)
        {
            success = false;
            MessageBox.Show("GlobalSettings Error: " + ex.Message);
            DebugLog("GlobalSettings Error: " + ex.Message,true,true);
        }
        return success;
    }


    public static void ShowMessageWithError(string msg)
    {
        ShowMessage(msg, MessageBoxIcon.Error);
    }


    public static void ShowMessage(string msg, MessageBoxIcon mbImage)
    {
        MessageBox.Show(msg, "MTConcord", MessageBoxButtons.OK, mbImage);
    }

    public static int ReadParameter(string paramsString)
    {
        int rc;

        DebugLog("ReadParameter:" + paramsString);

        new IniFile(paramsString);

        rc = 0;

        try
        {
            rc = VerifyIniFile();
        }
        catch (Exception ex)
        {
            DebugLog("ReadParamter error:" + ex.Message);
        }

        // The result also becomes the process exit code; an exception leaves rc at 0.
        Environment.ExitCode = rc;
        return rc;
    }

    private static int VerifyIniFile()
    {
        int tRC = 0;

        return tRC;
    }
    /// <summary>
    /// Switches match case-insensitively; if several mode switches are passed the last wins, e.g.
    /// "/CHECK /CREATE" sets CREATE.
    /// </summary>
    public static void GetCmdParam(string[] ArgsStr)
    { //parse the passed related variables
        gStart = String.Empty;
        string tst = String.Empty;


        for (int i = 0; i < ArgsStr.Length; i++)
        {
            tst = tst + " " + ArgsStr[i].ToUpper();

            if (ArgsStr[i].ToUpper() == @"/CREATE")
                gStart = "CREATE";
            if (ArgsStr[i].ToUpper() == @"/CHECK")
                gStart = "CHECK";
            if (ArgsStr[i].ToUpper() == @"/RENDER")
                gStart = "RENDER";
            if (ArgsStr[i].ToUpper() == @"/ADAPT")
                gStart = "ADAPT";
            if (ArgsStr[i].ToUpper() == @"/DICTATORID")
                gStart = "DICTATORID";

            if (ArgsStr[i].ToUpper() == @"/DEBUG")
                gDebug = true;
            if (ArgsStr[i].ToUpper() == @"/BYPASSLOG")
                gBypassLog = true;

            // Prefix matching lets the value follow "="; GetPiece gets the original argument, so
            // "/FILENAME=Job1.wav" keeps "Job1.wav" in its case. Longer names such as "/SITEX=1"
            // also match.
            if (ArgsStr[i].ToUpper().StartsWith(@"/FILENAME"))
                cRequestFileName = GetPiece(ArgsStr[i]);

            if (ArgsStr[i].ToUpper().StartsWith(@"/SITE"))
                cSiteID = GetPiece(ArgsStr[i]);

            if (ArgsStr[i].ToUpper().StartsWith(@"/AUTHOR"))
                cAuthor = GetPiece(ArgsStr[i]);

            if (ArgsStr[i].ToUpper().StartsWith(@"/FIRSTNAME"))
                cFirstName = GetPiece(ArgsStr[i]);

            if (ArgsStr[i].ToUpper().StartsWith(@"/LASTNAME"))
                cLastName = GetPiece(ArgsStr[i]);
        }
    }
    /// <summary>
    /// Appends a separator only when missing, so file names can be joined directly.
    /// </summary>
    private static string AddSlash(string str)
    {
        if (!(str.EndsWith(Path.DirectorySeparatorChar.ToString())))
            str = str + Path.DirectorySeparatorChar;
        return str;
    }

}
