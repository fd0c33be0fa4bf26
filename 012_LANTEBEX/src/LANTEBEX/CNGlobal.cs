/*
 * Holds process-wide state in static members and provides the helpers that fill and read it. At
 * startup InitializeEnvironmentVariables derives the root, shared, users and other folder paths
 * from the executable's location and ADS.ini. GetCmdParam must run after it, because it appends
 * the scribe and private folder to the gUsers_Path set there. Text helpers parse newline-separated
 * CODE=value memo fields, pipe- and caret-delimited strings, and dates, while the logging helpers
 * append timestamped lines to one .LOG file per day. GetDataTemplate loads the site's templates
 * into gdt, and TitleCase applies abbreviation rules read from the SYS table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Data;
using System.Globalization;
using System.Threading;
using Advantage.Data.Provider;

namespace LANTEBEX
{
    public class CNGlobal
    {
        /// <summary>
        /// Filled by ParseWordSearchWebSite with one entry per two-part caret-separated value.
        /// Nothing here clears it, so repeated calls with the same value add duplicate entries.
        /// </summary>
        public static List<WebSearchLinks> mywebSearchLinks = new List<WebSearchLinks>();
        public static List<SplitDocumentList> splitDocumentList = new List<SplitDocumentList>();
        /// <summary>
        /// Set by InitializeEnvironmentVariables to the startup folder, upper-cased and ending in a
        /// separator.
        /// </summary>
        public static string gBin_Path { get; set; }
        /// <summary>
        /// This is the bin path cut just before its first \BIN segment, so C:\PROG\BIN\ becomes
        /// C:\PROG\. It stays upper-case because it comes from the upper-cased gBin_Path.
        /// </summary>
        public static string gRoot_Path { get; set; }
        /// <summary>
        /// Read from RootPath in ADS.ini, then given a trailing backslash by StrAddSlash.
        /// </summary>
        public static string gHostRoot_Path { get; set; }
        public static string gDataDictionaryName { get; set; }
        /// <summary>
        /// The host root plus system\shared\ plus the data dictionary name. GetDataTemplate uses it
        /// as its data source.
        /// </summary>
        public static string gHostRoot_ADS_Path { get; set; }
        public static string gPublic_Path { get; set; }
        public static string gShared_Path { get; set; }
        public static string gSystem_Path { get; set; }
        public static string gUsers_Path { get; set; }
        /// <summary>
        /// Rebuilt from gRoot_Path on every log write, so any value assigned elsewhere is
        /// overwritten at the next log call.
        /// </summary>
        public static string gLogs_Path { get; set; }
        public static string gSites_Path { get; set; }
        public static string gVoicefile_Path { get; set; }
        public static string gHostURL { get; set; }
        public static string gHostPassword { get; set; }
        /// <summary>
        /// Per-user folder ApplicationData\IxdeLio\. It is the same path that
        /// gRoamingLocalTempFolder returns.
        /// </summary>
        public static string gWorkFile_Path { get; set; }
        /// <summary>
        /// True unless a file named RemoteADS exists in root\system.
        /// </summary>
        public static bool gLocaServer { get; set; }
        public static string gSiteCode { get; set; }
        public static string gLoginID { get; set; }
        public static string gReportKey { get; set; }
        public static string gLastReportKey { get; set; }
        public static bool gExitOK { get; set; }
        public static bool gStart { get; set; }
        public static bool gClose { get; set; }
        public static bool gDebug { get; set; }
        public static string gComcordXMLFile { get; set; }
        public static string gComcordVoiceFile { get; set; }
        public static bool gNewReport { get; set; }
        public static bool gAudioCompleted { get; set; }
        public static bool gPreLoad { get; set; }
        public static string gIxdeLioVoiceFile { get; set; }
        public static string gCompleteFile { get; set; }
        public static string gXMLLocation { get; set; }
        public static string gPrivateFolder { get; set; }
        public static string gScribe { get; set; }
        public static string gScribeName { get; set; }
        public static int gExitCode { get; set; }
        public static bool gSaveSettings { get; set; }
        public static int gTotalControls { get; set; }
        public static bool gDirtyReportType { get; set; }
        public static bool gDirtyDocument { get; set; }

        /// <summary>
        /// Path.GetTempPath ends with a separator, so CNHTTPClient can append output file names to
        /// it directly.
        /// </summary>
        public static string gLocalTempFolder
        {
            get
            {
                return System.IO.Path.GetTempPath();
            }
        }

        /// <summary>
        /// Ends with a separator so file names can be appended directly.
        /// </summary>
        public static string gRoamingLocalTempFolder
        {
            get
            {
                // Computed on each read rather than cached.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).ToString(), "IxdeLio") + Path.DirectorySeparatorChar;
            }
        }

        public static string gIncompleteMarker { get; set; }
        public static string gFormatXML { get; set; }

        public static long gVoiceLength { get; set; }
        public static bool gSplitDoc { get; set; }

        public static bool gSpellcheckAndSave { get; set; }
        public static bool gSpellcheckCanceled { get; set; }
             
        /// <summary>
        /// Set to true only after a successful Fill in GetDataTemplate; nothing here resets it.
        /// </summary>
        public static bool TemplatedataLoaded = false;
        /// <summary>
        /// GetDataTemplate replaces this with a new table on each call. References taken earlier
        /// keep the old rows.
        /// </summary>
        public static DataTable gdt = new DataTable("Templates");
        public static double gRTFScreenSize { get; set; }

        public static string gSiteAddrCode { get; set; }
        public static string gSiteDocCode { get; set; }
        public static string gSiteOrderCode { get; set; }
        public static string gSiteFormCode { get; set; }
        public static string gSiteMPICode { get; set; }
        public static string gSiteDictCode { get; set; }
        /// <summary>
        /// Sent as the site parameter of the template query; a null value is sent as an empty
        /// string.
        /// </summary>
        public static string gSiteTempCode { get; set; }
        public static string rCnetJob { get; set; }
        public static string rOrigJob { get; set; }
        public static string rMRUN { get; set; }
        public static string rAcctNo { get; set; }
        public static string rPatName { get; set; }
        public static string rDoctor { get; set; }
        public static string rDocName { get; set; }
        public static string rRept_Type { get; set; }
        public static string rRept_Description { get; set; }
        public static string rSite { get; set; }
        public static string rDictDate { get; set; }
        public static string rDictTime { get; set; }
        public static string rDOB { get; set; }
        public static string rAge { get; set; }
        public static bool rMissingFields { get; set; }

        public static string rReportScribe { get; set; }

        public static DateTime gEditDate { get; set; }
        public static string gEditTime { get; set; }

        public static string mAcctNo { get; set; }
        public static string mMRUN { get; set; }
        public static string mDOB { get; set; }
        public static string mOtherID { get; set; }
        public static string mLocation { get; set; }
        public static string mSex { get; set; }
        public static string mPatType { get; set; }
        public static string mVisitDt { get; set; }
        public static string mDisDt { get; set; }
        public static string mPatServ { get; set; }
        public static string mPTName { get; set; }
        public static bool mDoMPISearch { get; set; }
        public static string mDoMRUN { get; set; }
        public static string mDoACCTNO { get; set; }

        public static string fFields { get; set; }
        public static string dResult { get; set; }
        public static string ExceptCode { get; set; }
        public static string ExceptError { get; set; }

        public static Dictionary<string, string> dExpanders = new Dictionary<string, string>();
           
        public static int wLeft { get; set; }
        public static int wTop { get; set; }
        public static int wWidth { get; set; }
        public static int wHeight { get; set; }
        public static bool wMaximized { get; set; }

        public static string fLeftD { get; set; }
        public static string fCenterD { get; set; }
        public static string fRightD { get; set; }
        public static string fLeftU { get; set; }
        public static string fCenterU { get; set; }
        public static string fRightU { get; set; }
        
        public static int fBackupSecs { get; set; }
        public static int fSkipSecs { get; set; }
        public static float cCAudioSpeed { get; set; }

        public static bool cCCursorAtteched { get; set; }
        public static bool cCShowControlChars { get; set; }

        public static string ADSSYS
        {
            get
            {
                return "ADSSYS";
            }
        }

        public static string ADSPASSWORDREMOTE
        {
            get
            {
                return "<remote-password>";
            }
        }

        public static string ADSPASSWORDLOCAL
        {
            get
            {
                return "<local-password>";
            }
        }

        /// <summary>
        /// Encodes str as Windows-1252 and XORs each byte with the bitwise complement of a key
        /// byte. Byte i uses key[(i + 1) % key.Length], so key bytes are taken from index 1 and
        /// wrap around. The output has the same length as the input. Because XOR with the same byte
        /// undoes itself, applying the method again reverses it at the byte level.
        /// </summary>
        public static string EncodeDecode(string str)
        {
            Encoding encoding = Encoding.GetEncoding(1252);
            byte[] key = encoding.GetBytes("<encoding-key>");
            byte[] data = encoding.GetBytes(str);
            byte[] result = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                result[i] = (byte)(data[i] ^ ~key[(i + 1) % key.Length]);
            }
            return encoding.GetString(result);
        }

        /// <summary>
        /// Doubles single quotes so the text can sit inside a quoted SQL literal, e.g. O'Brien
        /// becomes O''Brien. A null input throws.
        /// </summary>
        public static string StrAddAP(string strg)
        {
            // Adding an additional single quote to every single existing quote(yes, double AP)
            strg = strg.Replace("'", "''");
            return strg;
        }

        /// <summary>
        /// Appends a backslash only when it is missing, so C:\Data and C:\Data\ both give C:\Data\.
        /// An empty string becomes \ and a null input throws.
        /// </summary>
        public static string StrAddSlash(string strg)
        {
            if (!strg.EndsWith(@"\"))
            {
                strg = strg + @"\";
            }
            return strg;
        }

        /// <summary>
        /// Returns null, not an empty string, when the text cannot be converted. Convert.ToDateTime
        /// parses with the current culture and turns a null string into DateTime.MinValue. The / in
        /// the format is replaced by the current culture's date separator.
        /// </summary>
        public static string FormatDateField(string aDateTime)
        {
            string dateFormat = null;
            DateTime TempDateTime = DateTime.Now;

            try
            {
                TempDateTime = Convert.ToDateTime(aDateTime);
                dateFormat = TempDateTime.ToString("MM/dd/yyyy");
            }
            catch 
            {   }
            return dateFormat;
        }

        /// <summary>
        /// Unlike the string overload, this always has a valid date, so it returns the MM/dd/yyyy
        /// text with the culture's separator.
        /// </summary>
        public static string FormatDateField(DateTime aDateTime)
        {
            string dateFormat = null;
            try
            {
                dateFormat = aDateTime.ToString("MM/dd/yyyy");
            }
            catch
            { }
            return dateFormat;
        }

        /// <summary>
        /// Falls back to the current date and time when conversion fails. A null input gives
        /// DateTime.MinValue rather than now.
        /// </summary>
        public static DateTime StringToDateField(string aDateTime)
        {
            DateTime newDateTime = DateTime.Now;
            try
            {
                newDateTime = Convert.ToDateTime(aDateTime);
            }
            catch
            { }
            return newDateTime;
        }

        /// <summary>
        /// Parses with the current culture and rounds to two decimals, e.g. 3.456 becomes 3.46.
        /// Unparsable or null text gives 0.00.
        /// </summary>
        public static string FormatDouble(string sValue)
        {
            double dValue = 0.0;
            double.TryParse(sValue, out dValue);

            return dValue.ToString("0.00");
        } 
        
        /// <summary>
        /// Unparsable text such as 12abc gives 0. Surrounding spaces are accepted, so " 42 " gives
        /// 42.
        /// </summary>
        public static string FormatInt(string sValue)
        {
            int iValue = 0;
            int.TryParse(sValue, out iValue);
            return iValue.ToString();
        }
        
        /// <summary>
        /// Returns the whole first line whose start matches CodeToFind, ignoring case, with the
        /// code itself included. Because this is a prefix test, code SITE also matches a line
        /// starting SITECODE=. Lines are split on Environment.NewLine, so lines separated only by
        /// \n stay joined as one line.
        /// </summary>
        public static string ReadMemoField(string CodeToFind, string MemoField)
        {
            if (String.IsNullOrEmpty(MemoField))
            {
                return "";
            }

            foreach (string token in Regex.Split(MemoField, Environment.NewLine))
            {
                if (token.StartsWith(CodeToFind, StringComparison.CurrentCultureIgnoreCase))
                {
                    return token;
                }
            }
            return "";
        }

        /// <summary>
        /// piece is 1-based: A|B|C with piece 2 gives B. A piece of 0, or one larger than the
        /// number of fields, throws IndexOutOfRangeException.
        /// </summary>
        public static string ParseStringIntoFields(string MemoField, int piece)
        {
            if (String.IsNullOrEmpty(MemoField))
            {
                return "";
            }

            char[] delimitersPipe = { '|' };
            string[] stringPieces;
            stringPieces = MemoField.Split(delimitersPipe);
            return stringPieces[piece-1];

        }

        /// <summary>
        /// Upper-cases the whole matched line, then returns the text after its first '=', so
        /// dict=abc gives ABC. A line ending in '=' gives "". A matched line with no '=' has j = -1
        /// and is returned whole.
        /// </summary>
        public static string GetMiscDataFromMemoField(string CodeToFind, string MemoField)
        {
            String s = ReadMemoField(CodeToFind, MemoField).ToUpper();
            if (s == "")
            {
                return "";
            }
            else
            {
                int ii = s.Length;
                int j = s.IndexOf("=");
                if (ii == j + 1)
                {
                    return "";
                }
                return s.Substring(j + 1);
            }
        }

        /// <summary>
        /// sitecodes holds one code per line. Both sides are upper-cased but not trimmed, so a code
        /// with trailing spaces never matches. A null sitecode throws.
        /// </summary>
        public static bool ValidSiteCode(string sitecode, string sitecodes)
        {
            sitecode = sitecode.ToUpper();

            foreach (string token in Regex.Split(sitecodes, Environment.NewLine))
            {
                if (sitecode == token.ToUpper())
                {
                    return true;
                }
            }
            return false;
        }

        // Parse name in 'LastName, FirstName' format to 'FirstName LastName'
        public static string ParsePTName(string ptName)
        {
            string s = ptName;

            // Assuming that name will be in 'LastName, FirstName' format.
            string[] names = s.Split(new char[] { ',' });
            // Only the first two comma parts are used, so "Doe, John, Jr" gives "John Doe". Input
            // with no comma gives an empty string, not the original name.
            if (names.Length > 1)
            {
                ptName = string.Format("{0} {1}", names[1].Trim(), names[0].Trim());
            }
            else
            {
                ptName = string.Empty;
            }
            return ptName;
        }

        /// <summary>
        /// Needs at least five caret-separated parts; fewer give an empty string. For example, 1
        /// Main^^Town^ST^12345 gives 1 Main, then Town, ST 12345, then an empty line. The empty
        /// second part is replaced by the part-2-to-4 line moved up a line.
        /// </summary>
        public static string ParsePTAddress(string ptAddress)
        {
            string street = string.Empty;
            string street2 = string.Empty;
            string cityStateZip = string.Empty;

            string s = ptAddress;

            // Parse Address
            string[] address = s.Split(new char[] { '^' });
            if (address.Length > 4)
            {
                street = address[0].Trim();
                street2 = address[1].Trim(); // Second street address will usually be empty. But in case if there was something, add this too.
                cityStateZip = string.Format("{0}, {1} {2}", address[2].Trim(), address[3].Trim(), address[4].Trim());

                // When parts 2 to 4 are all empty, the text built as "{0}, {1} {2}" trims down to
                // a lone comma; the next check blanks it.
                cityStateZip = cityStateZip.Trim();

                if (cityStateZip == ",")
                {
                    cityStateZip = "";
                }

                if (street2 == "")
                {
                    street2 = cityStateZip;
                    cityStateZip = "";
                }

                ptAddress = street + Environment.NewLine + street2 + Environment.NewLine + cityStateZip + Environment.NewLine;
            }
            else
            {
                ptAddress = string.Empty;
            }

            return ptAddress;

        }

        /// <summary>
        /// Ignores null, empty, and any value that does not split into exactly two caret parts.
        /// </summary>
        public static void ParseWordSearchWebSite(string webSearchWebSite)
        {
            if (!string.IsNullOrEmpty(webSearchWebSite))
            {
                string s = webSearchWebSite;

                string[] sites = s.Split(new char[] { '^' });
                if (sites.Length == 2)
                {
                    mywebSearchLinks.Add(new WebSearchLinks(sites[0], sites[1]));

                }
            }

        }

        /// <summary>
        /// Returns the text after the first '=' up to the first comma, so /SITE=ABC,DEF gives ABC.
        /// A value ending in '=' gives "". Text with no '=' has j = -1 and is processed from its
        /// start, so /DEBUG gives /DEBUG.
        /// </summary>
        public static string GetPiece(string str)
        {
            int ii = str.Length;
            int j = str.IndexOf("=");
            if (ii == j + 1)
            {
                return "";
            }

            string FirstPiece = str.Substring(j + 1);
            string[] val;
            char[] delimitersComma = { ',' };
            val = FirstPiece.Split(delimitersComma);

            if (val.Length > 0)
            {
                return val[0];
            }
            else
            {
                return str.Substring(j + 1);
            }
        }

        /// <summary>
        /// With no '=', j is -1 and the whole string is returned.
        /// </summary>
        public static string GetPieceSecondHalf(string str)
        {
            int j = str.IndexOf("=");
            return str.Substring(j + 1);
        }

        /// <summary>
        /// With no '=', Substring(0, -1) throws ArgumentOutOfRangeException. TitleCase avoids this
        /// by skipping lines that have no '='.
        /// </summary>
        public static string GetPieceFirstHalf(string str)
        {
            int j = str.IndexOf("=");
            return str.Substring(0, j);
        }
        
        // Debug Code
        public static void LogLocalFYI(string message)
        {
            // Always writes, whatever gDebug is set to.
            RecordLogInformation(message, true);
        }
       
        // Debug Code
        public static void DebugLog(string message)
        {
            // Method to write to .LOG in Bin
            if (gDebug)
            {
                // gDebug is set only by the /DEBUG switch in GetCmdParam, so these lines appear
                // only in debug runs.
                RecordLogInformation(message, true);
            }
        }

        public static void DebugLog(string message, bool TempLog)
        {
            // Method to write to .LOG in Bin
            if (TempLog)
            {
                // Writes whenever TempLog is true, ignoring gDebug.
                RecordLogInformation(message, true);
            }
        }

        /// <summary>
        /// gRoot_Path must be set before any call; with it null, Path.Combine throws.
        /// InitializeEnvironmentVariables therefore logs only after assigning gRoot_Path. Messages
        /// go to a file named by a six-digit yyMMdd stamp with extension .LOG, and StreamWriter in
        /// append mode adds to the file or creates it.
        /// </summary>
        private static void RecordLogInformation(string message, bool AddDateStamp)
        {
            DateTime dt = DateTime.Now;
            string dtMsg = dt.ToString("MM/dd/yyyy HH:mm:ss") + " - ";
            // Every caller shown passes true, so the timestamp prefix is always written.
            if (!AddDateStamp)
            {
                dtMsg = "";
            }
			
			gLogs_Path = Path.Combine(gRoot_Path, "system", "logs", "Concord") + Path.DirectorySeparatorChar;
		
            string file = DateTime.Now.ToString("yyMMdd") + ".LOG";
            string path = gLogs_Path;

            string fullPath = Path.Combine(path, file);

            CNData.VerifyFileExists(file, path);

            using (StreamWriter sw = new StreamWriter(fullPath, true))
            {
                sw.WriteLine(dtMsg + message);
            }
        }
       
        /// <summary>
        /// Unlike RecordLogInformation, writes beside the executable in Application.StartupPath,
        /// unconditionally and always with a timestamp.
        /// </summary>
        public static void DebugLog2(string message)
        {
            // Method to write to .LOG in different location
            DateTime dt = DateTime.Now;
            string dtMsg = dt.ToString("MM/dd/yyyy HH:mm:ss") + " - ";

            string file = DateTime.Now.ToString("yyMMdd") + ".LOG";
            string path = Application.StartupPath; 

            string fullPath = Path.Combine(path, file);

            CNData.VerifyFileExists(file, path);

            using (StreamWriter sw = new StreamWriter(fullPath, true))
            {
                sw.WriteLine(dtMsg + message);
            }
        }



        /// <summary>
        /// Must run before GetCmdParam, which extends gUsers_Path, and before any logging, which
        /// depends on gRoot_Path.
        /// </summary>
        public static void InitializeEnvironmentVariables()
        {
            gExitCode = 999;
            gLoginID = string.Empty;
            gDebug = false;
            gExitOK = false;
            gSiteCode = string.Empty;
            gExitCode = 999;            
            gDirtyReportType = false;
            gDirtyDocument = false;
            gSaveSettings = false;
            gSplitDoc = false;
            gSpellcheckAndSave = false;
            gRTFScreenSize = 100;

            gPreLoad = false;

            rReportScribe = string.Empty;

            gBin_Path = Application.StartupPath + Path.DirectorySeparatorChar;
            gBin_Path = gBin_Path.ToUpper();

            // Finds the first \BIN in the upper-cased path. C:\PROG\BIN\ gives i = 7 and root
            // C:\PROG\, but C:\BINARIES\APP\BIN\ matches at 2 and gives C:\. If \BIN is absent, i
            // is -1 and Substring throws.
            int i = gBin_Path.IndexOf(Path.DirectorySeparatorChar + "BIN");
            gRoot_Path = gBin_Path.Substring(0, i) + Path.DirectorySeparatorChar;
            LogLocalFYI("Root Path: " + gRoot_Path);

			// ADS.ini is looked for in the bin folder.
			string configFilePath = gBin_Path + "ADS.ini";
            IniFile INIFileADS = new IniFile(configFilePath);

            gHostRoot_Path = INIFileADS.GetString("ixdelio", "RootPath", "");
            gDataDictionaryName = INIFileADS.GetString("ixdelio", "DataDictionaryName", "ixdelioshared.add");
            // The password that CNHTTPClient.SendStringToHost sends with the scribe's name.
            gHostPassword = INIFileADS.GetString("ixdelio", "HostPassword", "");
            // The slash must be added before the next line, which appends system\shared\ directly
            // after it.
            gHostRoot_Path = StrAddSlash(gHostRoot_Path);
            // For example, RootPath D:\Data gives D:\Data\system\shared\ixdelioshared.add when
            // DataDictionaryName is absent.
            gHostRoot_ADS_Path = string.Format(@"{0}system\shared\{1}", gHostRoot_Path, gDataDictionaryName);

            LogLocalFYI("Host Root Path:" + gHostRoot_Path);
            LogLocalFYI("Host Root ADS Path:" + gHostRoot_ADS_Path);

            gPublic_Path = gRoot_Path + @"public\";
            gSystem_Path = gRoot_Path + @"system\";
            gShared_Path = Path.Combine(gRoot_Path, "system", "shared") + Path.DirectorySeparatorChar;
            gUsers_Path = Path.Combine(gRoot_Path, "system", "users") + Path.DirectorySeparatorChar;
            gSites_Path = gRoot_Path + @"system\sites\";
            gVoicefile_Path = gRoot_Path + @"system\voice\";

            gWorkFile_Path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "IxdeLio") + Path.DirectorySeparatorChar;
            LogLocalFYI("Work File Path (AppData): " + gWorkFile_Path);

            gLocaServer = true;
            // The file's presence alone, not its contents, switches the program to remote-server
            // mode.
            if (File.Exists(Path.Combine(gRoot_Path, "system", "RemoteADS")))
            {
                gLocaServer = false;
            }
            

            // Control Chart Variables
            cCAudioSpeed = 1.0f;
            cCCursorAtteched = false;
            cCShowControlChars = false;

        }

        static string ReverseString(string s)
        {
            char[] charArray = s.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }

        static int _LastPos(string ANeedle, string AHaystack)
        {
            ANeedle = ReverseString(ANeedle);
            AHaystack = ReverseString(AHaystack);
            int iRetVal = AHaystack.ToUpper().IndexOf(ANeedle.ToUpper());

            if (iRetVal != 0)
            {
                iRetVal = AHaystack.Length - ANeedle.Length + 1 - iRetVal + 1;
            }
            return iRetVal;
        }

        /// <summary>
        /// Switch names are compared case-insensitively, but values keep their original case
        /// because GetPiece gets the raw argument. Valued switches use StartsWith, so /SITECODE=X
        /// also sets gSiteCode. When a switch repeats, the last one wins, and each value stops at
        /// its first comma.
        /// </summary>
        public static void GetCmdParam(string[] ArgsStr)
        {
            // gDebug and gPreLoad are not reset here; they start false from
            // InitializeEnvironmentVariables and are only ever turned on by the switches.
            gStart = false;
            gClose = false;
            gNewReport = false;

            string AllParams = string.Empty;


            for (int i = 0; i < ArgsStr.Length; i++)
            {
                AllParams = AllParams + ArgsStr[i].ToUpper() + " ";

                if (ArgsStr[i].ToUpper() == "/DEBUG")
                {
                    gDebug = true;
                }
                if (ArgsStr[i].ToUpper() == "/NEWREPORT")
                {
                    gNewReport = true;
                }
                if (ArgsStr[i].ToUpper() == "/PRELOAD")
                {
                    gPreLoad = true;
                }

                if (ArgsStr[i].ToUpper().StartsWith("/SCRIBE"))
                {
                    gScribe = GetPiece(ArgsStr[i]);
                }

                if (ArgsStr[i].ToUpper().StartsWith("/SITE"))
                {
                    gSiteCode = GetPiece(ArgsStr[i]);
                }

                if (ArgsStr[i].ToUpper().StartsWith("/XMLLOCATION"))
                {
                    gPrivateFolder = GetPiece(ArgsStr[i]);
                }

                if (ArgsStr[i].ToUpper().StartsWith("/XMLFILE"))
                {
                    gComcordXMLFile = GetPiece(ArgsStr[i]);
                }

                if (ArgsStr[i].ToUpper().StartsWith("/RKEY"))
                {
                    gReportKey = GetPiece(ArgsStr[i]);
                }
                if (ArgsStr[i].ToUpper().StartsWith("/COMPLETE"))
                {
                    gCompleteFile = GetPiece(ArgsStr[i]);
                }

                if (ArgsStr[i].ToUpper().StartsWith("/HOSTURL"))
                {
                    gHostURL = GetPiece(ArgsStr[i]);
                }

            }

            // Appends to the current value, so calling this twice nests the scribe folder twice. A
            // missing /SCRIBE leaves gScribe null, which concatenates as empty.
            gUsers_Path = gUsers_Path + gScribe + Path.DirectorySeparatorChar;
            gXMLLocation = string.Format(@"{0}{1}{2}",gUsers_Path, gPrivateFolder, Path.DirectorySeparatorChar);

           

            LogLocalFYI("Paramters: " + AllParams);

        }

     
      
        /// <summary>
        /// Only text that equals its own upper-case form is title-cased; mixed-case text keeps its
        /// casing and only gets the comma and abbreviation steps. The abbreviation list is read
        /// from the database on every call.
        /// </summary>
        public static string TitleCase(string strToFormat)
        {
            // If the string is all UPPER CASE then change it to proper case and do the abbreviation tranforms
            if (strToFormat == strToFormat.ToUpper())
            {
                CultureInfo myCI = Thread.CurrentThread.CurrentCulture;
                TextInfo myTI = myCI.TextInfo;

                if (string.IsNullOrEmpty(strToFormat)) { return string.Empty; }

                // Changes a string to titlecase.
                strToFormat = myTI.ToTitleCase(strToFormat.ToLower());
            }

            // Reads the abbrev column of the first SYS row through CNData. Each line of that text
            // is a From=To rule.
            string ToBeReplacedReplaceValues = CNData.VerifyFieldSQLReturnString("SELECT top 1 [abbrev] from SYS", true);

            // Make sure a comma is followed by a space
            int commaPos = strToFormat.IndexOf(", ");
            if (commaPos < 1)
            {
                commaPos = strToFormat.IndexOf(",");
                if (commaPos > 0)
                {
                    strToFormat = strToFormat.Insert(commaPos + 1, " ");
                }
            }

            // Each line is From=To with quotes removed and trimmed. Lines without '=' are skipped;
            // every other line needs a non-empty From, or Replace throws. Replacement is
            // case-sensitive and runs in list order, so one replacement can feed a later one.
            foreach (string AbbrevValue in Regex.Split(ToBeReplacedReplaceValues, Environment.NewLine))
            {
                if (AbbrevValue.IndexOf("=") < 0)
                {
                    continue;
                }
                string FindChar = "";
                string ReplaceChar = "";
                string TempVal = "";

                // for each site code split up the <From=>To> (From is Index 0 and To is Index 1), break one key at a time
                // ex: Abbreviations is split into array and each key is parsed. if both the values returned are not null then the replace the text.
                TempVal = GetPieceFirstHalf(AbbrevValue);
                TempVal = TempVal.Trim();
                TempVal = TempVal.Replace("'", "");
                FindChar = TempVal;

                TempVal = GetPieceSecondHalf(AbbrevValue);
                TempVal = TempVal.Trim();
                TempVal = TempVal.Replace("'", "");
                ReplaceChar = TempVal;

                strToFormat = strToFormat.Replace(FindChar, ReplaceChar);
            }

            return strToFormat;
        }

        /// <summary>
        /// On any error a message box is shown and TemplatedataLoaded keeps its old value. gdt has
        /// already been replaced by then, so it may be empty or partly filled. The adapter opens
        /// the connection itself for Fill.
        /// </summary>
        public static void GetDataTemplate()
        {
            string IsADSRemote = CNData.ConnectionStringADSRemoteInternet(CNGlobal.gHostRoot_ADS_Path);
            string SQLStr = string.Empty;

            using (AdsConnection Conn = new AdsConnection(IsADSRemote))
            {
                try
                {
                    SQLStr = "SELECT [TEMPLATE_ID], [CODE], [GROUP], [DESC] as [DESCRIPTION], [CONCORDTEXT] from TEMPLATE ";
                    SQLStr = SQLStr + " WHERE [site]= :site AND (Inactive is null or Inactive = false) AND (ConcordText is not null or ConcordText <> '')";
                    SQLStr = SQLStr + " ORDER BY [CODE], [GROUP]";

                    AdsCommand AdsAComm = new AdsCommand(SQLStr, Conn);
                    // The :site placeholder is bound by name to this parameter instead of being
                    // spliced into the SQL text.
                    AdsAComm.Parameters.Add(new AdsParameter("site", gSiteTempCode ?? string.Empty));
                    AdsDataAdapter da = new AdsDataAdapter(AdsAComm);

                    gdt = new DataTable("Templates");
                    da.Fill(gdt);
                    TemplatedataLoaded = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error in GetDataTemplate: " + ex.Message);
                }
              
            }


        }

        public static void traceData(string msg)
        {
        }
    }
}
