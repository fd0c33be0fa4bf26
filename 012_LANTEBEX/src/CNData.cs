/*
 * Wraps every database access this program makes through the ADS data provider: it builds
 * connection strings, writes a row to the LOG table, updates and reads REPORTS, USERS, FORMS,
 * EXPANDTYPE, SYS and SITES tables, and runs caller-supplied SQL against a remote MPI source.
 * Nearly all results are delivered through static CNGlobal fields rather than return values, so
 * calls depend on one another: SiteOverRidesAndIncompleteMarker fills gSiteFormCode and
 * ReadLocalReportTableData fills rRept_Type and rCnetJob, which ReadLocalFormsTableData and
 * ReportKeySQLReturnString then filter on. Most methods catch their own exceptions, write the
 * message locally through LogLocalFYI, and for table-direct readers also add a warning row via
 * LogTableWarning. A failure is reported through a false or empty return value.
 */
using System;
using System.IO;
using Advantage.Data.Provider;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;

public class CNData
{
    /// <summary>
    /// Joins the folder and file name with a backslash, so ("a.log", "Logs") checks "Logs\a.log".
    /// If that file is absent, the folder is created when missing, but the file itself is never
    /// created. The result is true unless an exception is thrown, so true does not mean the file
    /// exists.
    /// </summary>
    public static bool VerifyFileExists(string LogFileName, string FileLocation)
    {
        // FileLocation is expected without a trailing backslash; one already present would give a
        // doubled separator.
        string strLogFile = string.Format("{0}\\{1}", FileLocation, LogFileName);
        Boolean ReturnLogTable = true;

        try
        {
            if (!File.Exists(strLogFile))
            {
                if (!Directory.Exists(FileLocation))
                {
                    Directory.CreateDirectory(FileLocation);
                }
            }
        }
        catch (Exception e)
        {
            // Only a failure in the existence checks or in CreateDirectory lands here; the message
            // goes to CNGlobal.traceData.
            ReturnLogTable = false;
            CNGlobal.traceData(e.Message);
        }

        return ReturnLogTable;
    }

    /// <summary>
    /// Removes the per-report RTF and PDF scratch files. File.Delete does not throw for a file that
    /// is already gone, so false means a delete actually failed, for example on a locked file or a
    /// bad path.
    /// </summary>
    public static bool DeleteTempFiles()
    {
        Boolean ReturnTempFiles = true;

        // The folder, the report key and "temp.rtf" are joined with no separator, so
        // gLocalTempFolder must already end in a backslash; folder "T\" and key "K1" give
        // "T\K1temp.rtf".
        string TempRTFFile = string.Format("{0}{1}temp.rtf", CNGlobal.gLocalTempFolder, CNGlobal.gReportKey);
        string TempPDFFile = string.Format("{0}{1}temp.pdf", CNGlobal.gLocalTempFolder, CNGlobal.gReportKey);
        try
        {
            // If the RTF delete throws, the PDF delete is skipped because both share one try
            // block.
            File.Delete(TempRTFFile);
            File.Delete(TempPDFFile);
        }
        catch
        {
            ReturnTempFiles = false;
        }
        return ReturnTempFiles;
    }

    /// <summary>
    /// The three wrappers differ only in the Level code written to the LOG row: "0" for FYI, "1"
    /// for warning, "2" for severe.
    /// </summary>
    public static void LogTableFYI(string Msg)
    {
        UpdateLogTable(Msg, "0");
    }
    public static void LogTableWarning(string Msg)
    {
        UpdateLogTable(Msg, "1");
    }

    public static void LogTableSevere(string Msg)
    {
        UpdateLogTable(Msg, "2");
    }
    #region Connection Strings
    /// <summary>
    /// Internet connection to an ADS_AIS_SERVER using the fixed CNGlobal account and password, with
    /// Location as the data source.
    /// </summary>
    public static string ConnectionStringADSRemoteInternet(string Location)
    {
        // Remote ADS over the Internet
        string str = string.Format("TrimTrailingSpaces=True;Password={0};User ID={1};ServerType=ADS_AIS_SERVER;Data Source = {2}",
            CNGlobal.ADSPASSWORDREMOTE, CNGlobal.ADSSYS, Location);
        // The logged copy repeats the same format with the password replaced by "****", so the
        // real password never reaches the debug log.
        CNGlobal.DebugLog("Connection String:" + string.Format("TrimTrailingSpaces=True;Password={0};User ID={1};ServerType=ADS_AIS_SERVER;Data Source = {2}",
            "****", CNGlobal.ADSSYS, Location));
        return str;
    }
    /// <summary>
    /// No password and no encryption key, so this only opens unencrypted local tables.
    /// </summary>
    public static string ConnectionStringADSFreeLocal(string Location)
    {
        // Local ADS
        string str = "TrimTrailingSpaces=True;ServerType=LOCAL;Data Source = " + Location;
        CNGlobal.DebugLog("Connection String:" + str);
        return str;
    }
    /// <summary>
    /// Opens local tables encrypted with CNGlobal.ADSPASSWORDLOCAL. The LOG, REPORTS and USERS
    /// readers use this form, and the key is masked in the debug log the same way.
    /// </summary>
    public static string ConnectionStringADSFreeLocalEncrypt(string Location)
    {
        // Local ADS
        string str = string.Format("TrimTrailingSpaces=True;ServerType=LOCAL;EncryptionPassword={0};Data Source = {1}",CNGlobal.ADSPASSWORDLOCAL, Location);
        CNGlobal.DebugLog("Connection String:" + string.Format("TrimTrailingSpaces=True;ServerType=LOCAL;EncryptionPassword={0};Data Source = {1}", "****", Location));
        return str;
    }
    /// <summary>
    /// Same as the Internet form but with ServerType=REMOTE and credentials supplied by the caller;
    /// the password is masked in the logged copy.
    /// </summary>
    public static string ConnectionStringADSRemote(string Location, string user, string password)
    {
        // Remote ADS
        string str = string.Format("TrimTrailingSpaces=True;Password={0};User ID={1};ServerType=REMOTE;Data Source = {2}",
            password, user, Location);
        CNGlobal.DebugLog("Connection String:" + string.Format("TrimTrailingSpaces=True;Password={0};User ID={1};ServerType=REMOTE;Data Source = {2}",
            "****", user, Location));
        return str;
    }
    /// <summary>
    /// Remote server type with no credentials, built by plain concatenation and logged unmasked
    /// because it holds no secret.
    /// </summary>
    public static string ConnectionStringADSFreeRemote(string Location)
    {
        // Remote ADS
        string str = "TrimTrailingSpaces=True;ServerType=REMOTE;Data Source = " + Location;
        CNGlobal.DebugLog("Connection String:" + str);
        return str;
    }
    #endregion

    /// <summary>
    /// Escapes a value for a single-quoted SQL or filter literal by doubling each apostrophe, so
    /// O'Neil becomes O''Neil; null becomes an empty string so callers can format it safely.
    /// </summary>
    private static string SqlQuote(string value)
    {
        return value == null ? string.Empty : value.Replace("'", "''");
    }

    #region Log Table
    /// <summary>
    /// Appends one row to the encrypted LOG table under gUsers_Path. It returns true only after
    /// WriteRecord succeeds. Any error is written locally with LogLocalFYI and never rethrown, so
    /// the warning calls in other catch blocks cannot loop back into themselves.
    /// </summary>
    private static bool UpdateLogTable(string Msg, string Level)
    {
        Boolean ReturnLogTable = false;

        string Site = CNGlobal.gSiteCode;

        if (string.IsNullOrEmpty(Site))
        {
            Site = "";
        }

        string Server = System.Environment.MachineName;
        // The process id, not a routine name, is stored in the Routine column.
        string Routine = System.Diagnostics.Process.GetCurrentProcess().Id.ToString();

        string ConnectionStringLocal = CNData.ConnectionStringADSFreeLocalEncrypt(CNGlobal.gUsers_Path);

        using (AdsConnection conn = new AdsConnection(ConnectionStringLocal))
        {
            AdsExtendedReader record = null;
            try
            {
                conn.ConnectionString = ConnectionStringLocal;
                conn.Open();

                // Get LOG ADT table.
                AdsCommand command = new AdsCommand("LOG", conn);
                command.CommandType = CommandType.TableDirect;
                // The append below runs only when Read returns a row, so an empty LOG table gets
                // no new entry and the method returns false.
                record = command.ExecuteExtendedReader();

                // Appending a record.
                if (record.Read())
                {
                    // Append a record.
                    record.AppendRecord();

                    // Write data in the record.
                    record.SetValue(record.GetOrdinal("SERVERNAME"), Server);
                    record.SetValue(record.GetOrdinal("Date"), DateTime.Now);
                    // Date holds the full DateTime.Now and Time holds a separate 24-hour text such
                    // as "14:05:09".
                    record.SetValue(record.GetOrdinal("Time"), DateTime.Now.ToString("HH:mm:ss"));
                    record.SetValue(record.GetOrdinal("Routine"), Routine);
                    record.SetValue(record.GetOrdinal("Level"), Level);
                    record.SetValue(record.GetOrdinal("Msg"), Msg);
                    record.SetValue(record.GetOrdinal("User"), CNGlobal.gScribe);
                    record.SetValue(record.GetOrdinal("Site"), CNGlobal.gSiteCode);
                    record.SetValue(record.GetOrdinal("Bad"), false);
                    record.WriteRecord();
                    ReturnLogTable = true;
                }
            }

            catch (Exception e)
            {
                // Logging failures are reported only to the local log, never back into the table.
                CNGlobal.LogLocalFYI("Error:" + e.Message);
            }

            finally
            {
                // The reader is closed before the connection; record stays null if the open or the
                // command failed.
                if (record != null)
                {
                    record.Close();
                }
                conn.Close();
            }
        }
        return ReturnLogTable;
    }
    #endregion

    #region Editor Tables
    /// <summary>
    /// Finds the REPORTS row whose reportkey equals ReportKey and stamps it as edited, storing the
    /// edit date, time and user from CNGlobal and the text counts passed in. It returns false when
    /// no row matches or on any error; errors also go to both logs.
    /// </summary>
    public static bool UpdateReportsTable(int TotalReturns, int TotalVBC, int TotalSpaces, int CountINC, bool IsSplit, string ReportKey)
    {
        Boolean ReturnReportsTable = false;

        // Local ADS Connection
        string ConnectionStringLocal = CNData.ConnectionStringADSFreeLocalEncrypt(CNGlobal.gXMLLocation);

        // The connection string is passed to the constructor and also assigned again before Open;
        // both use the same value.
        using (AdsConnection conn = new AdsConnection(ConnectionStringLocal))
        {
            AdsExtendedReader tableReader = null;
            try
            {
                conn.ConnectionString = ConnectionStringLocal;
                conn.Open();

                // Get Document ADT table.
                AdsCommand command = new AdsCommand("REPORTS", conn);
                command.CommandType = CommandType.TableDirect;
                tableReader = command.ExecuteExtendedReader();

                // Check for the key(reportkey)
                tableReader.ActiveIndex = "PRIMARY";
                // The key is escaped with SqlQuote so an apostrophe in it cannot end the filter
                // literal.
                tableReader.Filter = string.Format("reportkey ='{0}'", SqlQuote(ReportKey));
                if (tableReader.Read())
                {
                    tableReader.SetValue(tableReader.GetOrdinal("EditorType"), "CC");
                    tableReader.SetValue(tableReader.GetOrdinal("modified"), true);
                    // splitdoc is only ever set to true here; a false IsSplit leaves whatever
                    // value the row already has.
                    if (IsSplit)
                    {
                        tableReader.SetValue(tableReader.GetOrdinal("splitdoc"), true);
                    }
                    tableReader.SetValue(tableReader.GetOrdinal("render"), true);
                    tableReader.SetValue(tableReader.GetOrdinal("vrcode"), "CONCORD");

                    // vrreport is the inverse of gNewReport: a new report writes false, an
                    // existing one writes true.
                    if (CNGlobal.gNewReport)
                    {
                        tableReader.SetValue(tableReader.GetOrdinal("vrreport"), false);
                    }
                    else
                    {
                        tableReader.SetValue(tableReader.GetOrdinal("vrreport"), true);
                    }

                    tableReader.SetValue(tableReader.GetOrdinal("XMLEdited"), true);
                    tableReader.SetValue(tableReader.GetOrdinal("XMLDate"), CNGlobal.gEditDate);
                    tableReader.SetValue(tableReader.GetOrdinal("XMLTime"), CNGlobal.gEditTime);

                    tableReader.SetValue(tableReader.GetOrdinal("EditDate"), CNGlobal.gEditDate);
                    tableReader.SetValue(tableReader.GetOrdinal("EditTime"), CNGlobal.gEditTime);
                    tableReader.SetValue(tableReader.GetOrdinal("EditBy"), CNGlobal.gScribe);
                    tableReader.SetValue(tableReader.GetOrdinal("XMLScribe"), CNGlobal.gScribe);

                    // Tabs and Protected are always reset to 0, while the three counts come
                    // straight from the caller.
                    tableReader.SetValue(tableReader.GetOrdinal("VBChars"), TotalVBC);
                    tableReader.SetValue(tableReader.GetOrdinal("Spaces"), TotalSpaces);
                    tableReader.SetValue(tableReader.GetOrdinal("Returns"), TotalReturns);
                    tableReader.SetValue(tableReader.GetOrdinal("Tabs"), 0);
                    tableReader.SetValue(tableReader.GetOrdinal("Protected"), 0);

                    tableReader.SetValue(tableReader.GetOrdinal("IncMarkers"), CountINC);
                    tableReader.SetValue(tableReader.GetOrdinal("IncMkrRev"), CountINC);
                    // IncMarkers and IncMkrRev both get CountINC, and Incomplete is true exactly
                    // when it is positive: CountINC 3 gives true, 0 gives false.
                    if (CountINC > 0)
                    {
                        tableReader.SetValue(tableReader.GetOrdinal("Incomplete"), true);
                    }
                    else
                    {
                        tableReader.SetValue(tableReader.GetOrdinal("Incomplete"), false);
                    }

                    // Indicate that the current record has been edited.
                    tableReader.WriteRecord();
                    ReturnReportsTable = true;
                }
            }


            catch (Exception e)
            {
                string ExceptionMsg = e.Message;
                CNGlobal.LogLocalFYI("Error Update Reports Record:" + e.Message);
                // The same message also becomes a level-1 row in the LOG table.
                LogTableWarning(ExceptionMsg);
            }
            finally
            {
                if (tableReader != null)
                {
                    tableReader.Close();
                }
                conn.Close();
            }
        }
        return ReturnReportsTable;
    }

    /// <summary>
    /// Inserts one abbreviation row into ExpandType in the unencrypted local tables under
    /// gUsers_Path and returns the result of CNUpdateData.UpdateCNDB.
    /// </summary>
    public static bool UpdateExpandTypeTable(string Abbrev, string ShortText, bool KeepFormat, string RTFText)
    {
        string ConnectionStringLocal = CNData.ConnectionStringADSFreeLocal(CNGlobal.gUsers_Path);
        CNUpdateData updatedata = new CNUpdateData(ConnectionStringLocal);

        string _sql = "INSERT INTO ExpandType ( [Abbrev], [ShortText], [KeepFormat], [Text] ) VALUES (";
        // The text values pass through CNGlobal.StrAddAP before being quoted, while KeepFormat is
        // written as bool.ToString(), that is True or False, without quotes.
        _sql = _sql + string.Format("'{0}','{1}',{2},'{3}')", CNGlobal.StrAddAP(Abbrev), CNGlobal.StrAddAP(ShortText), KeepFormat, CNGlobal.StrAddAP(RTFText));

        return updatedata.UpdateCNDB(_sql);
    }
    #endregion

    #region Read Scramble Database Tables
    /// <summary>
    /// Looks up the USERS row for gScribe in the encrypted shared tables and copies its LOGINID and
    /// NAME into CNGlobal. It returns true only when a row was found; otherwise both globals keep
    /// their previous values.
    /// </summary>
    public static bool ReadLocalUserTableData()
    {
        Boolean ReturnDate = false;

        string ConnectionStringLocal = ConnectionStringADSFreeLocalEncrypt(CNGlobal.gShared_Path);

        using (AdsConnection conn = new AdsConnection(ConnectionStringLocal))
        {
            AdsExtendedReader tableReader = null;

            try
            {

                conn.ConnectionString = ConnectionStringLocal;
                conn.Open();

                // Get ADT table
                AdsCommand command = new AdsCommand("USERS", conn);
                command.CommandType = CommandType.TableDirect;
                // SingleRow asks the provider for one row, since scribe is used as a unique key.
                tableReader = command.ExecuteExtendedReader(CommandBehavior.SingleRow);

                // Check for the key(Scribe)
                tableReader.ActiveIndex = "PRIMARY";
                tableReader.Filter = string.Format("scribe ='{0}'", SqlQuote(CNGlobal.gScribe));
                if (tableReader.Read())
                {
                    CNGlobal.gLoginID = tableReader.GetString(tableReader.GetOrdinal("LOGINID"), true);
                    CNGlobal.gScribeName = tableReader.GetString(tableReader.GetOrdinal("NAME"), true);
                    ReturnDate = true;
                }
            }


            catch (Exception e)
            {
                string ExceptionMsg = e.Message;
                CNGlobal.LogLocalFYI("Error:" + e.Message);
                LogTableWarning(ExceptionMsg);
            }
            finally
            {
                if (tableReader != null)
                {
                    tableReader.Close();
                }
                conn.Close();
            }
        }
        return ReturnDate;
    }

    /// <summary>
    /// Loads the REPORTS row for gReportKey into the CNGlobal r-fields, so gReportKey must be set
    /// first. ReadLocalFormsTableData and ReportKeySQLReturnString later rely on rRept_Type and
    /// rCnetJob from here.
    /// </summary>
    public static Boolean ReadLocalReportTableData()
    {
        Boolean ReturnData = false;

        string ConnectionStringLocal = ConnectionStringADSFreeLocalEncrypt(CNGlobal.gXMLLocation);
        using (AdsConnection conn = new AdsConnection(ConnectionStringLocal))
        {
            AdsExtendedReader tableReader = null;

            try
            {

                conn.ConnectionString = ConnectionStringLocal;
                conn.Open();

                // Get ADT table
                AdsCommand command = new AdsCommand("REPORTS", conn);
                command.CommandType = CommandType.TableDirect;


                tableReader = command.ExecuteExtendedReader(CommandBehavior.SingleRow);

                // Check for the key(ReportKey)
                tableReader.ActiveIndex = "PRIMARY";
                // Without a match every r-field keeps its earlier value and the method returns
                // false.
                tableReader.Filter = string.Format("reportkey ='{0}'", SqlQuote(CNGlobal.gReportKey));
                if (tableReader.Read())
                {
                    CNGlobal.rCnetJob = tableReader.GetValue(tableReader.GetOrdinal("CNETJOB")).ToString();
                    CNGlobal.rOrigJob = tableReader.GetValue(tableReader.GetOrdinal("ORIGJOB")).ToString();
                    CNGlobal.rDoctor = tableReader.GetValue(tableReader.GetOrdinal("DOCTOR")).ToString();
                    CNGlobal.rDocName = tableReader.GetValue(tableReader.GetOrdinal("DOCNAME")).ToString();
                    CNGlobal.rRept_Type = tableReader.GetValue(tableReader.GetOrdinal("REPT_TYPE")).ToString();
                    CNGlobal.rRept_Description = tableReader.GetValue(tableReader.GetOrdinal("REPT_DESC")).ToString();
                    CNGlobal.rPatName = tableReader.GetValue(tableReader.GetOrdinal("PTNAME")).ToString();
                    CNGlobal.rAcctNo = tableReader.GetValue(tableReader.GetOrdinal("ACCTNO")).ToString();
                    CNGlobal.rMRUN = tableReader.GetValue(tableReader.GetOrdinal("MRUN")).ToString();
                    CNGlobal.rSite = tableReader.GetValue(tableReader.GetOrdinal("SITE")).ToString();
                    CNGlobal.rReportScribe = tableReader.GetValue(tableReader.GetOrdinal("SCRIBE")).ToString();

                    // Both date columns go through CNGlobal.FormatDateField, while the time and
                    // age columns are copied as raw text.
                    CNGlobal.rDictDate = CNGlobal.FormatDateField(tableReader.GetValue(tableReader.GetOrdinal("DICTRECVDT")).ToString());
                    CNGlobal.rDictTime = tableReader.GetValue(tableReader.GetOrdinal("DICTRECVTM")).ToString();

                    CNGlobal.rDOB = CNGlobal.FormatDateField(tableReader.GetValue(tableReader.GetOrdinal("BIRTHDT")).ToString());
                    CNGlobal.rAge = tableReader.GetValue(tableReader.GetOrdinal("AGE")).ToString();

                    ReturnData = true;
                }
            }


            catch (Exception e)
            {
                string ExceptionMsg = e.Message;
                CNGlobal.LogLocalFYI("Error:" + e.Message);
                LogTableWarning(ExceptionMsg);
            }
            finally
            {
                if (tableReader != null)
                {
                    tableReader.Close();
                }
                conn.Close();
            }
        }
        return ReturnData;
    }

    /// <summary>
    /// Reads the FORMS row whose formcode is the report type and whose site is gSiteFormCode and
    /// stores its FIELDS text in fFields. It therefore needs ReadLocalReportTableData and
    /// SiteOverRidesAndIncompleteMarker to have run first.
    /// </summary>
    public static Boolean ReadLocalFormsTableData()
    {
        Boolean ReturnData = false;

        string ConnectionStringLocal = ConnectionStringADSFreeLocal(CNGlobal.gShared_Path);

        using (AdsConnection conn = new AdsConnection(ConnectionStringLocal))
        {
            AdsExtendedReader tableReader = null;

            try
            {

                conn.ConnectionString = ConnectionStringLocal;
                conn.Open();

                // Get ADT table
                AdsCommand command = new AdsCommand("FORMS", conn);
                command.CommandType = CommandType.TableDirect;
                tableReader = command.ExecuteExtendedReader(CommandBehavior.SingleRow);

                // Check for the key(FormCode, Site)
                tableReader.ActiveIndex = "PRIMARY";
                // Both parts of the compound key are escaped separately before being combined with
                // AND.
                tableReader.Filter = string.Format("formcode ='{0}' AND site='{1}'", SqlQuote(CNGlobal.rRept_Type), SqlQuote(CNGlobal.gSiteFormCode));
                if (tableReader.Read())
                {
                    CNGlobal.fFields = tableReader.GetValue(tableReader.GetOrdinal("FIELDS")).ToString();
                    String FontName = tableReader.GetValue(tableReader.GetOrdinal("FONTNAME")).ToString();

                    ReturnData = true;
                }
            }


            catch (Exception e)
            {
                string ExceptionMsg = e.Message;
                CNGlobal.LogLocalFYI("Error:" + e.Message);
                LogTableWarning(ExceptionMsg);
            }
            finally
            {
                if (tableReader != null)
                {
                    tableReader.Close();
                }
                conn.Close();
            }
        }
        return ReturnData;
    }

    /// <summary>
    /// Scans the REPORTS rows whose cnetjob equals rCnetJob and returns a REPORTKEY, or an empty
    /// string when nothing matches or an error occurs.
    /// </summary>
    public static string ReportKeySQLReturnString()
    {
        string rkey = string.Empty;

        string ConnectionStringLocal = ConnectionStringADSFreeLocalEncrypt(CNGlobal.gXMLLocation);

        using (AdsConnection conn = new AdsConnection(ConnectionStringLocal))
        {
            AdsExtendedReader tableReader = null;

            try
            {

                conn.ConnectionString = ConnectionStringLocal;
                conn.Open();

                // Get ADT table
                AdsCommand command = new AdsCommand("REPORTS", conn);
                command.CommandType = CommandType.TableDirect;

                tableReader = command.ExecuteExtendedReader(CommandBehavior.Default);

                // Check for the key(CnetJob)
                tableReader.ActiveIndex = "PRIMARY";
                // A job can have several report rows, unlike the single-row lookups above, so this
                // reader uses default behavior.
                tableReader.Filter = string.Format("cnetjob ='{0}'", SqlQuote(CNGlobal.rCnetJob));
                int RecordCount = tableReader.GetRecordCount(AdsExtendedReader.FilterOption.IgnoreFilters);

                // Each pass overwrites rkey, so the value returned is the key from the last row
                // the loop reads.
                while (!tableReader.EOF)
                {
                    if (tableReader.Read())
                    {
                        rkey = tableReader.GetValue(tableReader.GetOrdinal("REPORTKEY")).ToString();
                    }
                    tableReader.NextResult();
                }
            }


            catch (Exception e)
            {
                string ExceptionMsg = e.Message;
                CNGlobal.LogLocalFYI("Error:" + e.Message);
                LogTableWarning(ExceptionMsg);
            }
            finally
            {
                if (tableReader != null)
                {
                    tableReader.Close();
                }
                conn.Close();
            }
        }
        return rkey;
    }

    /// <summary>
    /// Builds a map from each ungrouped EXPANDTYPE abbreviation to its text, with the stored RTF
    /// turned into plain text. Duplicate abbreviations keep their first text. An error while
    /// reading stops the loop but still returns the entries gathered so far.
    /// </summary>
    public static Dictionary<string, string> ReadLocalExpandTypeTableData()
    {
        Dictionary<string, string> ETDictionary = new Dictionary<string, string>();
        // One RichTextBox is reused for every row, and each LoadFile replaces its previous
        // content.
        System.Windows.Forms.RichTextBox richTextBoxMemo = new System.Windows.Forms.RichTextBox();
        string ABBREV = "";
        string memoRTF = "";
        System.IO.MemoryStream stream = null;
        byte[] byteArray = null;

        string _Query = "SELECT [ABBREV], [TEXT] FROM EXPANDTYPE";
        // Only rows whose GROUP is null or empty are selected, so grouped abbreviations are left
        // out.
        _Query += " WHERE [GROUP] is null or [group] = ''";
        string ConnectionStringLocal = CNData.ConnectionStringADSFreeLocal(CNGlobal.gUsers_Path);
        AdsDataReader dr = null;

        try
        {
            ADSDataService myADSDataService = new ADSDataService(ConnectionStringLocal);
            dr = myADSDataService.SqlDataReader(_Query);

            while (dr.Read())
            {
                ABBREV = dr.GetValue(0).ToString();
                memoRTF = dr.GetValue(1).ToString();

                try
                {
                    if (!String.IsNullOrEmpty(memoRTF))
                    {
                        // The memo text is encoded as UTF-8 bytes so LoadFile can read it as an
                        // RTF stream; SelectAll followed by SelectedText yields the plain text
                        // without formatting codes.
                        byteArray = Encoding.UTF8.GetBytes(memoRTF);
                        stream = new MemoryStream(byteArray);
                        richTextBoxMemo.LoadFile(stream, RichTextBoxStreamType.RichText);
                        richTextBoxMemo.SelectAll();
                        memoRTF = richTextBoxMemo.SelectedText;
                    }
                }
                catch (Exception e)
                {
                    // If loading throws, the exception message itself becomes the stored text for
                    // that abbreviation.
                    memoRTF = e.Message;
                }

                // The containment check keeps Add from throwing on a repeated abbreviation, so the
                // first row wins.
                if (!(ETDictionary.ContainsKey(ABBREV)))
                {
                    ETDictionary.Add(ABBREV, memoRTF);
                }
            }
        }
        catch (Exception e)
        {
            // ABBREV still holds the last abbreviation read, which tells which row was being
            // processed when the error occurred.
            CNGlobal.LogLocalFYI("Error: " + ABBREV + "=" + e.Message);
        }
        finally
        {
            if (dr != null)
            {
                dr.Close();
            }
        }

        return ETDictionary;
    }

    /// <summary>
    /// Reads the MISC memo from the first SYS row and hands each of the four WORDSEARCHWEBSITE
    /// entries it holds to CNGlobal.ParseWordSearchWebSite.
    /// </summary>
    public static void ReadLocalSysTableData()
    {
        string _Query = "SELECT TOP 1 [MISC] FROM SYS";

        string ConnectionStringLocal = ConnectionStringADSFreeLocal(CNGlobal.gShared_Path);
        string WordSearchWebSite = string.Empty;
        ADSDataService myADSDataService = new ADSDataService(ConnectionStringLocal);
        // The reader is opened outside the try block, so a failure opening it reaches the caller
        // instead of being logged here.
        AdsDataReader dr = myADSDataService.SqlDataReader(_Query);

        try
        {
            while (dr.Read())
            {
                WordSearchWebSite = dr.GetValue(0).ToString();

                // The same memo text is searched once for each key, in order 1 to 4.
                CNGlobal.ParseWordSearchWebSite(CNGlobal.GetMiscDataFromMemoField("WORDSEARCHWEBSITE1", WordSearchWebSite));
                CNGlobal.ParseWordSearchWebSite(CNGlobal.GetMiscDataFromMemoField("WORDSEARCHWEBSITE2", WordSearchWebSite));
                CNGlobal.ParseWordSearchWebSite(CNGlobal.GetMiscDataFromMemoField("WORDSEARCHWEBSITE3", WordSearchWebSite));
                CNGlobal.ParseWordSearchWebSite(CNGlobal.GetMiscDataFromMemoField("WORDSEARCHWEBSITE4", WordSearchWebSite));
            }
        }
        catch (Exception e)
        {
            CNGlobal.LogLocalFYI("Error:" + e.Message);
        }
        finally
        {
            if (dr != null)
            {
                dr.Close();
            }
        }
    }
    #endregion

    #region Read Remote Database Tables
    /// <summary>
    /// Runs the caller's SQL against the remote Internet server and copies columns by position into
    /// the CNGlobal m-fields. The SELECT must therefore return at least 12 columns in the expected
    /// order; column 0 is never read. It returns true if at least one row was read, and with
    /// several rows the last one wins.
    /// </summary>
    public static Boolean ReadRemoteMPITableData(string sql)
    {
        string ConnectionStringRemote = ConnectionStringADSRemoteInternet(CNGlobal.gHostRoot_ADS_Path);
        bool ReturnDate = false;

        ADSDataService myADSDataService = new ADSDataService(ConnectionStringRemote);
        // As with the SYS reader, an error opening this reader is not caught here.
        AdsDataReader dr = myADSDataService.SqlDataReader(sql);

        try
        {
            while (dr.Read())
            {
                // Positions map as 1 PTName, 2 AcctNo, 3 MRUN, 4 DOB, 5 VisitDt, 6 DisDt, 7
                // PatType, 8 PatServ, 9 Location, 10 OtherID, 11 Sex.
                CNGlobal.mAcctNo = dr.GetValue(2).ToString();
                CNGlobal.mMRUN = dr.GetValue(3).ToString();
                CNGlobal.mDOB = dr.GetValue(4).ToString();
                CNGlobal.mOtherID = dr.GetValue(10).ToString();
                CNGlobal.mLocation = dr.GetValue(9).ToString();
                CNGlobal.mSex = dr.GetValue(11).ToString();


                CNGlobal.mPatType = dr.GetValue(7).ToString();
                CNGlobal.mVisitDt = dr.GetValue(5).ToString();
                CNGlobal.mDisDt = dr.GetValue(6).ToString();
                CNGlobal.mPatServ = dr.GetValue(8).ToString();
                CNGlobal.mPTName = dr.GetValue(1).ToString();
                

                ReturnDate = true;
            }
        }
        catch (Exception e)
        {
            ReturnDate = false;
            CNGlobal.LogLocalFYI("Error:" + e.Message);
        }
        finally
        {
            if (dr != null)
            {
                dr.Close();
            }
        }
        return ReturnDate;
    }

    /// <summary>
    /// ReadRemoteMPITableDataForAddress
    /// </summary>
    public static string ReadRemoteMPITableDataForAddress()
    {
        string _sql = "SELECT TOP 1 [ptname], [address]";
        // The table path is built from the host root, "system\sites\", and the site MPI code, so
        // root "R\" and code "A1" give [R\system\sites\A1\MPI]; the lookup key is mAcctNo, which
        // ReadRemoteMPITableData sets.
        _sql += string.Format(" from [{0}{1}\\MPI] WHERE [acctno] = '{2}'", CNGlobal.gHostRoot_Path + "system\\sites\\", CNGlobal.gSiteMPICode, SqlQuote(CNGlobal.mAcctNo));

        string ln1 = string.Empty;
        string addr1 = string.Empty;

        string ConnectionStringRemote = ConnectionStringADSRemoteInternet(CNGlobal.gHostRoot_ADS_Path);
        string line1Addr1_line1Addr2_City_State_Zip = string.Empty;


        ADSDataService myADSDataService = new ADSDataService(ConnectionStringRemote);
        AdsDataReader dr = myADSDataService.SqlDataReader(_sql);

        try
        {
            while (dr.Read())
            {
                ln1 = dr.GetValue(0).ToString();
                addr1 = dr.GetValue(1).ToString();

                // The result is the parsed name line, a newline, then the parsed address text.
                line1Addr1_line1Addr2_City_State_Zip = CNGlobal.ParsePTName(ln1) + Environment.NewLine + CNGlobal.ParsePTAddress(addr1);
            }
        }
        catch (Exception e)
        {
            CNGlobal.LogLocalFYI("Error:" + e.Message);
        }
        finally
        {
            if (dr != null)
            {
                dr.Close();
            }
        }
        // Trimming strips the surrounding whitespace and returns an empty string when no row
        // matched.
        return line1Addr1_line1Addr2_City_State_Zip.Trim();
    }
    #endregion

    /// <summary>
    /// Opens REPORTS for its schema only and returns the DataType text, for example System.String,
    /// of the column whose upper-cased name equals DBField. The match is exact after upper-casing
    /// only the column name, so DBField must be passed in upper case; an unknown field gives an
    /// empty string.
    /// </summary>
    public static string ReadDataTypesFromSchema(string DBField)
    {
        string datatype = string.Empty;
        // Local ADS Connection
        string ConnectionStringLocal = CNData.ConnectionStringADSFreeLocalEncrypt(CNGlobal.gXMLLocation);

        using (AdsConnection conn = new AdsConnection(ConnectionStringLocal))
        {
            AdsExtendedReader tableReader = null;
            try
            {
                conn.ConnectionString = ConnectionStringLocal;
                conn.Open();

                // Get Document ADT table.
                AdsCommand command = new AdsCommand("REPORTS", conn);
                command.CommandType = CommandType.TableDirect;
                // SchemaOnly returns column metadata and no rows, which is all this method needs.
                tableReader = command.ExecuteExtendedReader(CommandBehavior.SchemaOnly);

                // Check for the key(reportkey)
                tableReader.ActiveIndex = "PRIMARY";
                tableReader.Filter = string.Format("reportkey ='{0}'", SqlQuote(CNGlobal.gReportKey));

                DataTable schemaTable = tableReader.GetSchemaTable();

                foreach (DataRow row in schemaTable.Rows)
                {
                    if (row["ColumnName"].ToString().ToUpper() == DBField)
                    {
                        datatype = row["DataType"].ToString();
                    }
                }
            }
            catch (Exception e)
            {
                string ExceptionMsg = e.Message;
                CNGlobal.LogLocalFYI("Error:" + e.Message);
                LogTableWarning(ExceptionMsg);
            }
            finally
            {
                if (tableReader != null)
                {
                    tableReader.Close();
                }
                conn.Close();
            }
        }
        return datatype;
    }

    /// <summary>
    /// Loads the SITES row for SiteCode into the per-purpose site code globals and sets
    /// gIncompleteMarker. It returns false only when reading the row throws.
    /// </summary>
    public static Boolean SiteOverRidesAndIncompleteMarker(string SiteCode)
    {
        CNGlobal.LogLocalFYI("SiteOverRidesAndIncompleteMarker");
        Boolean ReturnDate = true;
        string incmarker = string.Empty;

        string _Query = string.Format("SELECT TOP 1 DocSite, FormSite, AddrSite, MPISite, OrderSite, DictSite, TempSite, incmarker FROM SITES WHERE [Site] = '{0}'", SqlQuote(SiteCode));

        string ConnectionStringLocal = ConnectionStringADSFreeLocal(CNGlobal.gShared_Path);
        ADSDataService myADSDataService = new ADSDataService(ConnectionStringLocal);
        // This reader is opened before the try block, so an open failure is not caught here.
        AdsDataReader dr = myADSDataService.SqlDataReader(_Query);

        try
        {
            while (dr.Read())
            {
                CNGlobal.gSiteDocCode = Convert.ToString(dr.GetValue(0));
                CNGlobal.gSiteFormCode = Convert.ToString(dr.GetValue(1));
                CNGlobal.gSiteAddrCode = Convert.ToString(dr.GetValue(2));
                CNGlobal.gSiteMPICode = Convert.ToString(dr.GetValue(3));
                CNGlobal.gSiteOrderCode = Convert.ToString(dr.GetValue(4));
                CNGlobal.gSiteDictCode = Convert.ToString(dr.GetValue(5));
                CNGlobal.gSiteTempCode = Convert.ToString(dr.GetValue(6));

                incmarker = Convert.ToString(dr.GetValue(7));
            }
        }
        catch (Exception e)
        {
            ReturnDate = false;
            CNGlobal.LogLocalFYI("Error:" + e.Message);
        }
        finally
        {
            if (dr != null)
            {
                dr.Close();
            }
        }

        // Any code that is still empty after the read falls back to SiteCode. An empty column
        // converts to "" through Convert.ToString, so SITES only needs a value where a site
        // borrows another site's data. If no row matched, the globals keep whatever earlier values
        // they held and only empty ones are replaced.
        if (CNGlobal.gSiteDocCode == "")
        {
            CNGlobal.gSiteDocCode = SiteCode;
        }

        if (CNGlobal.gSiteFormCode == "")
        {
            CNGlobal.gSiteFormCode = SiteCode;
        }

        if (CNGlobal.gSiteAddrCode == "")
        {
            CNGlobal.gSiteAddrCode = SiteCode;
        }

        if (CNGlobal.gSiteMPICode == "")
        {
            CNGlobal.gSiteMPICode = SiteCode;
        }

        if (CNGlobal.gSiteOrderCode == "")
        {
            CNGlobal.gSiteOrderCode = SiteCode;
        }

        if (CNGlobal.gSiteDictCode == "")
        {
            CNGlobal.gSiteDictCode = SiteCode;
        }

        if (CNGlobal.gSiteTempCode == "")
        {
            CNGlobal.gSiteTempCode = SiteCode;
        }

        // The marker is set even when no row was found, in which case incmarker is empty and the
        // default applies.
        CNGlobal.gIncompleteMarker = GetIncompleteDefault(incmarker);
        CNGlobal.DebugLog("CNGlobal.gIncompleteMarker: " + CNGlobal.gIncompleteMarker);

        return ReturnDate;
    }

    /// <summary>
    /// Turns the SITES incmarker setting into the padded text used as the incomplete marker:
    /// "(underscores)" in any case gives " ________ ", empty gives " &lt;INCOMPLETE&gt; ", and
    /// anything else is upper-cased and padded, so "tbd" gives " TBD ".
    /// </summary>
    private static string GetIncompleteDefault(string IncMarker)
    {
        IncMarker = IncMarker.ToUpper();

        if (IncMarker == "(UNDERSCORES)")
        {
            return " ________ ";
        }

        if (string.IsNullOrEmpty(IncMarker))
        {
            return " <INCOMPLETE> ";

        }
        // else
        return string.Format(" {0} ", IncMarker);
    }


    /// <summary>
    /// Runs a scalar SQL count, against the remote Internet server by default or the local shared
    /// tables when LocationLocal is true, and returns true only for a count above zero; 0 or a
    /// negative value gives false.
    /// </summary>
    public static bool VerifyFieldSQL (string sql, bool LocationLocal)
    {
        string ConnectionStringLocation = ConnectionStringADSRemoteInternet(CNGlobal.gHostRoot_ADS_Path);

        if (LocationLocal)
        {
            ConnectionStringLocation = ConnectionStringADSFreeLocal(CNGlobal.gShared_Path);
        }

        CNUpdateData updatedata = new CNUpdateData(ConnectionStringLocation);
        // How errors and a null scalar are handled depends on CNUpdateData.ExecuteScalerIntCNDB.
        int RecCount = updatedata.ExecuteScalerIntCNDB(sql);

        if (RecCount > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses the same remote-or-local choice as VerifyFieldSQL but returns the scalar as text from
    /// ExecuteScalerStringCNDB.
    /// </summary>
    public static string VerifyFieldSQLReturnString(string sql, bool LocationLocal)
    {
        string ConnectionStringLocation = ConnectionStringADSRemoteInternet(CNGlobal.gHostRoot_ADS_Path);

        if (LocationLocal)
        {
            ConnectionStringLocation = ConnectionStringADSFreeLocal(CNGlobal.gShared_Path);
        }

        CNUpdateData updatedata = new CNUpdateData(ConnectionStringLocation);
        return updatedata.ExecuteScalerStringCNDB(sql);
    }
}
