using System;
using System.Diagnostics;


/// <summary>
/// Static helpers for the completion marker file, the daily log table and Advantage connection
/// strings.
/// </summary>
public class CNData
{
    /// <summary>
    /// This function creates the complete file from a MTConcordCodes
    /// </summary>
    /// <param name="errorCode"></param>
    /// <returns></returns>
    public static bool CreateCompleteFile(int errorCode)
    {
        // ConcordResult.ToString turns the code into the text that is logged and written.
        return CreateCompleteFile(ConcordResult.ToString(errorCode));
    }

    /// <summary>
    /// This function creates the complete file using a manual description msg
    /// </summary>
    /// <param name="message"></param>
    /// <returns></returns>
    public static bool CreateCompleteFile(string message)
    {
        bool result = true;
        // The message goes to the log table and debug log before the file write, so it is recorded
        // even when the write fails.
        LogTableFYI(message);
        CNGlobal.DebugLog(message);

        // Create complete file, append the message.
        string fName = "Concord.Complete";
        string fPath = CNGlobal.gBin_Path;
        string fullfilePath = System.IO.Path.Combine(fPath, fName);
        CNGlobal.VerifyFileExists(fName, fPath);

        try
        {
            // Append mode adds one line per call and keeps earlier messages; the file is created
            // if absent.
            using (System.IO.StreamWriter fileW = new System.IO.StreamWriter(fullfilePath, true))
            {
                fileW.WriteLine(message);
            }
        }
        catch
        {
            result = false;
        }



        return result;
    }


    /// <summary>
    /// This function deletes the complete file
    /// </summary>
    /// <returns></returns>
    public static bool DeleteCompleteFile()
    {
        bool result = true;
        string fullFileName = System.IO.Path.Combine(CNGlobal.gBin_Path, "Concord.Complete");
        try
        {
            // File.Delete does not throw for a missing file, so only errors such as a locked file
            // or a bad path reach the catch.
            System.IO.File.Delete(@fullFileName);
        }
        catch
        {
            result = false;
            CNGlobal.DebugLog("Unable to delete CompleteFile:" + fullFileName);
            LogTableSevere("Unable to delete CompleteFile:" + fullFileName);
        }
        return result;
    }


    /// <summary>
    /// Update the log table with the FYI value
    /// </summary>
    /// <param name="Msg"></param>
    public static void LogTableFYI(string Msg)
    {
        // Level codes stored in the one-character LEVEL column: "0" FYI, "1" warning, "2" severe.
        AddLogMsg(Msg, "0");
    }

    /// <summary>
    /// Update the log table with the Warning value
    /// </summary>
    /// <param name="Msg"></param>
    public static void LogTableWarning(string Msg)
    {
        AddLogMsg(Msg, "1");
    }


    /// <summary>
    /// Update the log table with the Severe value
    /// </summary>
    /// <param name="Msg"></param>
    public static void LogTableSevere(string Msg)
    {
        AddLogMsg(Msg, "2");
    }

    /// <summary>
    /// This function is used to update the tlslog with information about the program and when it was run
    /// </summary>
    /// <param name="Msg"></param>
    /// <param name="Level"></param>
    private static void AddLogMsg(string Msg, string Level)
    {
        // gBypassLog turns off only the table log; CreateCompleteFile still writes the debug log
        // and the file.
        if (!CNGlobal.gBypassLog)
        {
            // One table per day, named with six digits: two each for year, month and day. A new
            // table starts at local midnight.
            string LogTable = DateTime.Now.ToString("yyMMdd");
            string LogLocation = System.IO.Path.Combine(CNGlobal.gRoot_Path, "System", "Logs", "MTCONCORD");

            if (VerifyLogTable(LogTable, LogLocation))
            {
                UpdateLog(LogTable, LogLocation, Msg, Level);
            }
        }
    }


    /// <summary>
    /// This function is used to determine if the log table for today exists
    /// </summary>
    /// <param name="TableName"></param>
    /// <param name="TableLocation"></param>
    /// <returns></returns>
    private static bool VerifyLogTable(string TableName, string TableLocation)
    {
        //Check file existance
        string TableNameADT = System.IO.Path.Combine(TableLocation, TableName + ".ADT");
        bool result = true;

        try
        {
            // If file does not exist
            if (!System.IO.File.Exists(TableNameADT))
            {
                //Verify our path exists
                if (!System.IO.Directory.Exists(TableLocation))
                {
                    // CreateDirectory also builds any missing parent folders.
                    System.IO.Directory.CreateDirectory(TableLocation);
                }
                //Create the tlslog for today
                result = CreateLogTable(TableName, TableLocation);
            }
        }
        catch (Exception e)
        {
            CNGlobal.DebugLog("VerifyLog:" + e.Message, CNConst.LOGBOTH);
            result = false;
        }

        return result;
    }

    /// <summary>
    /// This function escapes a value for use inside a quoted SQL literal
    /// </summary>
    /// <param name="Value"></param>
    /// <returns></returns>
    private static string SqlText(string Value)
    {
        // Doubling single quotes keeps apostrophes from ending the literal; for example, it's
        // becomes it''s. A null value passes through as null.
        return Value == null ? Value : Value.Replace("'", "''");
    }

    /// <summary>
    /// This function is actually used to update the log
    /// </summary>
    /// <param name="TableName"></param>
    /// <param name="TableLocation"></param>
    /// <param name="Msg"></param>
    /// <param name="Level"></param>
    /// <returns></returns>
    private static bool UpdateLog(string TableName, string TableLocation, string Msg, string Level)
    {
        string ServerName = Environment.MachineName;

        int procid = Process.GetCurrentProcess().Id;
        string procidstr = procid.ToString();

        bool result = false;

        string sql = "INSERT INTO [" + TableName + "]";
        // The column order must match the VALUES order: eleven quoted values, then the logical bad
        // flag. Doctor receives rProviderID and user receives rScribe.
        sql += " ( ServerName, [Date], [Time], Routine, Level, Msg, CNetJob, Doctor, [Name], [Site], [user]";
        sql += ", bad";
        sql += ") VALUES (";
        // Date uses ToShortDateString, so its format follows the current culture. Time is always
        // 24-hour HH:mm:ss.
        sql += "'" + SqlText(ServerName) + "', '" + DateTime.Now.ToShortDateString() + "','" + DateTime.Now.ToString("HH:mm:ss") + "' ";
        // The Routine column receives the current process id.
        sql += ", '" + procidstr + "', '" + SqlText(Level) + "', '" + SqlText(Msg) + "'";
        sql += ", '" + SqlText(CNGlobal.rCNETJob) + "','" + SqlText(CNGlobal.rProviderID) + "','" + SqlText(CNGlobal.rDocName) + "','" + SqlText(CNGlobal.rSite) + "','" + SqlText(CNGlobal.rScribe) + "'";
        sql += ", False";
        sql += ")";

        //Create connection string
        string conString;
        conString = ConnectionStringADSFreeRemote(TableLocation);

        try
        {
            CNUpdateData LogTableUpd = new CNUpdateData(conString);
            // The whole statement, quoted values included, is upper-cased, so messages and names
            // are stored in capitals.
            result = LogTableUpd.UpdateCNDB(sql.ToUpper());
        }
        catch (Exception e)
        {
            CNGlobal.DebugLog("ERROR: Updating Log Table: " + e.Message);
            CNGlobal.DebugLog("  SQL:" + sql);
            CNGlobal.DebugLog("  CS:" + conString);
        }

        return result;
    }

    /// <summary>
    /// This function is used to create the log table if it doesn't exisits
    /// </summary>
    /// <param name="TableName"></param>
    /// <param name="TableLocation"></param>
    /// <returns></returns>
    private static bool CreateLogTable(string TableName, string TableLocation)
    {
        //Completed successfully is false
        bool result = false;

        //Create SQl
        string sql = "Create Table [" + TableName + "] (DOMAIN Char( 5 ), SERVERNAME Char( 20 ), [TIMESTAMP] Numeric( 11 ,0 ), [DATE] Date,";
        sql += " [TIME] Char( 10 ), ROUTINE Char( 25 ), LEVEL Char( 1 ), MSG Char( 200 ), [USER] Char( 10 ), SOURCE Char( 10 ),";
        sql += " SITE Char( 6 ), STATUSDESC Char( 15 ), REVQUEUE Char( 20 ), SCRIBE Char( 10 ), TRANS_DATE Date, TRANS_TIME Char( 8 ),";
        sql += " DOCTOR Char( 10 ), REPT_TYPE Char( 15 ), [NAME] Char( 40 ), ACCTNO Char( 20 ), MRUN Char( 20 ), CNETJOB Char( 12 ),";
        sql += " ORIGJOB Char( 12 ), ORDERNO Char( 20 ), REPORTKEY Char( 30 ), OTHER1 Char( 25 ), OTHER2 Char( 25 ), BAD Logical );";
        
        //Create connection string
        string conString;
        // A REMOTE free-table connection whose data source is the log folder, so the table file is
        // created there.
        conString = ConnectionStringADSFreeRemote(TableLocation);

        try
        {
            CNUpdateData LogTableUpd = new CNUpdateData(conString);
            result = LogTableUpd.UpdateCNDB(sql.ToUpper());
            if (!result)
            {
                CNGlobal.DebugLog("Creating Log Table Failed.");
            }
        }
        catch (Exception e)
        {
            CNGlobal.DebugLog("ERROR: Creating Log Table: " + e.Message);
            CNGlobal.DebugLog("  SQL:" + sql);
            CNGlobal.DebugLog("  CS:" + conString);
        }

        return result;
    }


    /// <summary>
    /// This function is used to generate a connection string to access data from an Advantage Internet Server
    /// </summary>
    /// <param name="Location"></param>
    /// <returns></returns>
    public static string ConnectionStringADSRemoteInternet(string Location)
    {
        // Logs in as CNGlobal.ADSSYS with ADSPASSWORDREMOTE. ADS_AIS_SERVER selects the Internet
        // Server.
        return String.Format("TrimTrailingSpaces=True;Password={0};User ID={1};ServerType=ADS_AIS_SERVER;Data Source = {2}", CNGlobal.ADSPASSWORDREMOTE, CNGlobal.ADSSYS, Location);
    }

    /// <summary>
    /// This function is used to generate a connection string that uses an ADT, 
    /// AVLG, or ENCRDB to read or write to
    /// </summary>
    /// <param name="Location"></param>
    /// <returns></returns>
    public static string ConnectionStringADSFreeLocal(string Location)
    {
        //Trim Trailing spaces required when reading CHAR fields!
        string result = "TrimTrailingSpaces=True;ServerType=LOCAL;Data Source = " + Location;
        return result;
    }

    /// <summary>
    /// This function is used to generate a connection string that uses an ADT, 
    /// AVLG, or ENCRDB to read or write to
    /// </summary>
    /// <param name="Location"></param>
    /// <returns></returns>
    public static string ConnectionStringADSFreeLocalEncrypt(string Location)
    {
        // Adds EncryptionPassword from CNGlobal.ADSPASSWORDLOCAL so encrypted free tables can be
        // opened; otherwise it is the same as ConnectionStringADSFreeLocal.
        string result = String.Format("TrimTrailingSpaces=True;ServerType=LOCAL;EncryptionPassword={0};Data Source = {1}", CNGlobal.ADSPASSWORDLOCAL, Location);
        return result;
    }


    /// <summary>
    /// This function is used to generate a connection string to access data from an Advantage Remote Server
    /// </summary>
    /// <param name="Location"></param>
    /// <returns></returns>
    public static string ConnectionStringADSRemote(string Location, string user, string password)
    {
        // Arguments are inserted as given, with no quoting.
        string result = String.Format("TrimTrailingSpaces=True;Password={0};User ID={1};ServerType=REMOTE;Data Source = {2}", password, user, Location);
        return result;
    }

    /// <summary>
    /// This function is used to generate a connection string that uses an ADT, 
    /// AVLG, or ENCRDB to read or write 
    /// </summary>
    /// <param name="Location"></param>
    /// <returns></returns>
    public static string ConnectionStringADSFreeRemote(string Location)
    {
        //Trim Trailing spaces required when reading CHAR fields!
        string result = "TrimTrailingSpaces=True;ServerType=REMOTE;Data Source = " + Location;
        return result;
    }


}
