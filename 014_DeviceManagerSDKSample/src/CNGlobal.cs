/*
 * Derives a root folder from the working directory and appends date-stamped lines to a per-day log
 * file under that root. InitializeEnvironmentVariables must run before logging, since
 * RecordLogInformation builds the log folder from gRoot_Path. Every DebugLog overload funnels into
 * RecordLogInformation, which creates the folder through VerifyFileExists before appending.
 */
using System;
using System.IO;

public class CNGlobal
{
    public static String gBin_Path { get; set; }
    public static String gRoot_Path { get; set; }
    public static int gExitCode { get; set; }
    public static bool gDebug { get; set; }
    
    public static void InitializeEnvironmentVariables()
    {
        gDebug = true;
        gExitCode = 999;

        gBin_Path = AddSlash(Environment.CurrentDirectory.ToUpper());

        // The first separator followed by BIN is used: C:\ngbatch\bin becomes C:\NGBATCH\BIN\, i =
        // 10, root C:\NGBATCH\. With no match i is -1 and Substring throws.
        int i;
        //  This assumes the exe is in an environment bin folder
        i = gBin_Path.IndexOf(Path.DirectorySeparatorChar + "BIN");

        //  This would be the system folder.  i.e. c:\ngbatch  
        gRoot_Path = gBin_Path.Substring(0, i) + Path.DirectorySeparatorChar;

    }

    private static String AddSlash(String str)
    {
        if (!str.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            str = str + Path.DirectorySeparatorChar;
        }

        return str;
    }

    public static String GetPiece(String str)
    {

        // Returns the text after the first '=' up to any comma: KEY=a,b gives a, KEY= gives empty,
        // and without '=' the text before the first comma.
        int Len = str.Length;
        int EqualPos = str.IndexOf("=");

        if ((Len - 1) == EqualPos) return "";
        String[] wkSplit = str.Substring(EqualPos + 1).Split(',');                
        if(wkSplit.Length > 0)
        {
            return  wkSplit[0];
        }

        return str.Substring(EqualPos + 1);
    }

    /// <summary>
    /// Every overload ignores both and severe and always date-stamps.
    /// </summary>
    public static void DebugLog(String message, bool both, bool severe)
    {
        RecordLogInformation(message, true);
    }

    public static void DebugLog(String message, bool both)
    {
        RecordLogInformation(message, true);
    }

    public static void DebugLog(String message) 
    { 
        RecordLogInformation(message, true); 
    }


    private static void RecordLogInformation(String message, bool AddDateStamp)
    {

        String wDateTimeStamp = "";

        // Forcing gDebug true makes every call write.
        gDebug = true;

        if (gDebug)
        {
            if (AddDateStamp)
            {
                DateTime dt = DateTime.Now;
                wDateTimeStamp = dt.ToString("MM/dd/yyyy HH:mm:ss") + " - ";
            }
            // Naming by two-digit year, month and day gives one log file per day.
            string LogDate = System.DateTime.Now.ToString("yyMMdd") + ".LOG";
            string LogLocation = Path.Combine(gRoot_Path + "system", "logs", "MTCONVERTDSS");

            string LogFile = Path.Combine(LogLocation, LogDate);
            // StreamWriter creates a missing file but not its folder.
            CNGlobal.VerifyFileExists(LogDate, LogLocation);

            using (StreamWriter sWrite = new StreamWriter(LogFile, true)) { sWrite.WriteLine(wDateTimeStamp + message); }

        }
    }

    public static bool VerifyFileExists(string LogFileName, string FileLocation)
    {
        bool bResult = true;
        string fileName = Path.Combine(FileLocation, LogFileName);

        try
        {
            // Only the folder is created, and false is returned if that throws.
            if (!(File.Exists(fileName)) && (!Directory.Exists(FileLocation)))
            {
                Directory.CreateDirectory(FileLocation); 
            }
        }
        catch (Exception)
        {
            bResult = false;
        }
        return bResult;
    }
}
