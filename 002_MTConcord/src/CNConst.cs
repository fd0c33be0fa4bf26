/// <summary>
/// Holds shared string and bool constants: action words, INI key names, two flags and file
/// extensions that start with a dot. SEVERE and LOGBOTH are both true. CNData passes LOGBOTH as the
/// second argument to CNGlobal.DebugLog.
/// </summary>
public class CNConst
{
    public const string CREATE = "CREATE";
    public const string CHECK = "CHECK";
    public const string RENDER = "RENDER";
    public const string ADAPT = "ADAPT";

    public const string DICTATORID = "DICTATORID";
    public const string INIJOBS = "JOBS";
    public const string INISTATUS = "STATUS";
    public const string INIREVIEWED = "REVIEWED";

    public const string INIRENDER = "RENDER";

    public const bool SEVERE = true;
    public const bool LOGBOTH = true;

    public const string extResponse = ".Response";
    public const string extRequest = ".Request";
    public const string extInprocess = ".Inprocess";
    public const string extDone = ".Done";
    public const string extWAV = ".WAV";
    public const string extXML = ".XML";
    public const string extCDA = ".CDA";
}
