/*
 * Defines the integer result codes used as exit codes and for Concord call outcomes, and maps each
 * to a readable message. Non-negative codes cover the program's own outcomes. Negative codes
 * combine an operation group in the hundreds with one power-of-two failure value, and ToString
 * prints only that failure value as the message's error number. Codes with no case fall through to
 * the 999 text.
 */
using System;
using System.Linq;

internal class ConcordResult
{
    /// <summary>
    /// 0 to 2 are normal endings: success, a successful exit, and a user cancel.
    /// </summary>
    public const int ERROR_SUCCESS = 0;
    public const int ERROR_EXIT = 1;
    public const int ERROR_CANCELLED = 2;

    /// <summary>
    /// 100 to 113 concern the caller and its arguments; 113 means started with no arguments at all.
    /// </summary>
    public const int ERROR_INVALID_USER = 100;

    public const int ERROR_ARGUMNETS_INVALID = 110;
    public const int ERROR_ARGUMENTS_INCORRECT_NUMBER = 111;
    public const int ERROR_ARGUMENTS_NOT_IXDELIO = 112;
    public const int ERROR_ARGUMENTS_ZERO = 113;

    /// <summary>
    /// 150 to 171 group file, INI and network failures; 170 has no constant and appears only as a
    /// literal case in ToString.
    /// </summary>
    public const int ERROR_FILE_MISSING = 150;
    public const int ERROR_FILE_DENIED = 151;
    public const int ERROR_FILE_CREATION = 152;

    public const int ERROR_WRITING_INI = 160;
    public const int ERROR_READING_INI = 161;

    public const int ERROR_NETWORK_DENIED = 171;


    /// <summary>
    /// 200 to 203 are unexpected failures around the audio device or job submission.
    /// </summary>
    public const int ERROR_CONCORD_UNEXPECTED = 200;

    public const int ERROR_CONCORD_AUDIODEVICE = 201;

    public const int ERROR_CONCORD_UNSUPPORTEDAUDIO = 202;

    public const int ERROR_CONCORD_SUBMITFAILED = 203;

    /// <summary>
    /// 301 to 304 say which ADS table set could not be reached: site-specific or shared, local or
    /// remote.
    /// </summary>
    public const int ERROR_ADS_SITES_LOCAL = 301;
    public const int ERROR_ADS_SHARED_LOCAL = 302;
    public const int ERROR_ADS_SITES_REMOTE = 303;
    public const int ERROR_ADS_SHARED_REMOTE = 304;




    /// <summary>
    /// Negative codes are -(100 × group + value), value being 1, 2, 4, 8, 16, 32, 64 or 128. Group
    /// 1 is dictator registration, so -104 is group 1 with value 4, an invalid site.
    /// </summary>
    public const int ERROR_CONCORD_REGISTERDICTATOR_USERNAME = -101;
    public const int ERROR_CONCORD_REGISTERDICTATOR_GROUP = -102;
    public const int ERROR_CONCORD_REGISTERDICTATOR_SITE = -104;
    public const int ERROR_CONCORD_REGISTERDICTATOR_REGISTERED = -108;

    /// <summary>
    /// Group 2 is linking a dictator; it adds an invalid-dictator case at 8, which pushes "already
    /// registered" up to 16.
    /// </summary>
    public const int ERROR_CONCORD_LINKDICTATOR_USERNAME = -201;
    public const int ERROR_CONCORD_LINKDICTATOR_GROUP = -202;
    public const int ERROR_CONCORD_LINKDICTATOR_SITE = -204;
    public const int ERROR_CONCORD_LINKDICTATOR_DICTATOR = -208;
    public const int ERROR_CONCORD_LINKDICTATOR_REGISTERED = -216;

    /// <summary>
    /// Groups 3 and 9 both report bad credentials at 1 and a bad job at 2 for the final document.
    /// </summary>
    public const int ERROR_CONCORD_SENDFINAL_USERNAME = -301;
    public const int ERROR_CONCORD_SENDFINAL_JOBID = -302;

    /// <summary>
    /// Group 4, job submission, uses the most values.
    /// </summary>
    public const int ERROR_CONCORD_SUBMITJOB_USERNAME = -401;
    public const int ERROR_CONCORD_SUBMITJOB_GROUP = -402;
    public const int ERROR_CONCORD_SUBMITJOB_SITE = -404;
    public const int ERROR_CONCORD_SUBMITJOB_DICTATOR = -408;
    public const int ERROR_CONCORD_SUBMITJOB_REGISTERED = -416;
    public const int ERROR_CONCORD_SUBMITJOB_AUDIO = -432;
    public const int ERROR_CONCORD_SUBMITJOB_TRANSFER = -464;
    /// <summary>
    /// Value 128 reaches past the next hundred: -528 is -(400 + 128), not group 5, so a code's
    /// group can't be read off its hundreds digit alone.
    /// </summary>
    public const int ERROR_CONCORD_SUBMITJOB_DOCTYPE = -528;

    /// <summary>
    /// Groups 5 (validate) and 6 (score) share value 1 for bad credentials and 2 for an invalid
    /// dictator/site pair.
    /// </summary>
    public const int ERROR_CONCORD_VALIDATE_USERNAME = -501;
    public const int ERROR_CONCORD_VALIDATE_DICTATORSITE = -502;

    public const int ERROR_CONCORD_SCORE_USERNAME = -601;
    public const int ERROR_CONCORD_SCORE_DICTATORSITE = -602;

    /// <summary>
    /// Group 7 covers draft download; value 8 means the author's score was below the minimum.
    /// </summary>
    public const int ERROR_CONCORD_GETDRAFT_USERNAME = -701;
    public const int ERROR_CONCORD_GETDRAFT_NOTAVAILABLE = -702;
    public const int ERROR_CONCORD_GETDRAFT_DOWNLOAD = -704;
    public const int ERROR_CONCORD_GETDRAFT_QUALITYFAILURE = -708;

    /// <summary>
    /// Group 8 covers declining a draft.
    /// </summary>
    public const int ERROR_CONCORD_DECLINEDRAFT_USERNAME = -801;
    public const int ERROR_CONCORD_DECLINEDRAFT_NOTAVAILABLE = -802;

    public const int ERROR_CONCORD_FINAL_USERNAME = -901;
    public const int ERROR_CONCORD_FINAL_JOBID = -902;

    /// <summary>
    /// InitializeEnvironmentVariables stores this in gExitCode at start, and ToString uses its text
    /// for any code without a case.
    /// </summary>
    public const int ERROR_UNKNOWN = 999;

    /// <summary>
    /// Bare failure values with no group; ToString has no case for them, so ToString(-64) returns
    /// the 999 message.
    /// </summary>
    public const int ERROR_1 = -1;
    public const int ERROR_2 = -2;
    public const int ERROR_4 = -4;
    public const int ERROR_8 = -8;
    public const int ERROR_16 = -16;
    public const int ERROR_32 = -32;
    public const int ERROR_64 = -64;

    /// <summary>
    /// Static and taking an int, so it is called as ConcordResult.ToString(code) and does not
    /// replace object.ToString. Messages for positive codes begin with the code itself; for
    /// negative codes they show only the failure value, e.g. -404 yields "Error -4 - Invalid site".
    /// </summary>
    public static string ToString(int ERR)
    {
        switch (ERR)
        {
        case ERROR_SUCCESS: return "0 - The operation completed successfully.";
        case ERROR_EXIT: return "1 - The program exited successfully.";
        case ERROR_CANCELLED: return "2 - User Canceled successfully.";
        case ERROR_INVALID_USER: return "100 - The specified user is not correct.";
        case ERROR_ARGUMNETS_INVALID: return "110 - One or more arguments are not correct.";
        case ERROR_ARGUMENTS_INCORRECT_NUMBER: return "111 - Invalid number of Arguments passed to this application.";
        case ERROR_ARGUMENTS_NOT_IXDELIO: return "112 - This editor can only be started from IxdeLio.";
        case ERROR_ARGUMENTS_ZERO: return "113 - This was stated without arguments.";
        case ERROR_FILE_MISSING: return "150 - The system cannot find the file specified.";
        case ERROR_FILE_DENIED: return "151 - Unable to access the specified file.";
        case ERROR_FILE_CREATION: return "152 - The directory or file cannot be created.";
        case ERROR_WRITING_INI: return "160 - Cannot write to the INI file.";
        case ERROR_READING_INI: return "161 - Cannot read INI file.";
        // The network-busy code, matched by its number alone.
        case 170: return "170 - The network is busy.";
        case ERROR_NETWORK_DENIED: return "171 - Network access is denied.";
        case ERROR_CONCORD_UNEXPECTED: return "200 - Unexpected error - terminating...";
        case ERROR_CONCORD_AUDIODEVICE: return "201 - Unexpected error in setting audio device - terminating...";
        case ERROR_CONCORD_UNSUPPORTEDAUDIO: return "202 - Submitting file for deferred recognition failed due to unsupported audio format.";
        case ERROR_CONCORD_SUBMITFAILED: return "203 - Submitting file to Concord failed.";
        case ERROR_ADS_SITES_LOCAL: return "301 - Unable to access the local site specific tables.";
        case ERROR_ADS_SHARED_LOCAL: return "302 - Unable to access the local shared tables.";
        case ERROR_ADS_SITES_REMOTE: return "303 - Unable to access the remote internet site specific tables.";
        case ERROR_ADS_SHARED_REMOTE: return "304 - Unable to access the remote internet shared tables.";
        case ERROR_CONCORD_REGISTERDICTATOR_USERNAME: return "Error -1 - Invalid username or password specified in Config";
        case ERROR_CONCORD_REGISTERDICTATOR_GROUP: return "Error -2 - Invalid group or no group specified";
        case ERROR_CONCORD_REGISTERDICTATOR_SITE: return "Error -4 - Invalid site specified in Dictator Object";
        case ERROR_CONCORD_REGISTERDICTATOR_REGISTERED: return "Error -8 - Dictator is already registered at this site";
        case ERROR_CONCORD_LINKDICTATOR_USERNAME: return "Error -1 - Invalid username or password specified in Config";
        case ERROR_CONCORD_LINKDICTATOR_GROUP: return "Error -2 - Invalid group or no group specified";
        case ERROR_CONCORD_LINKDICTATOR_SITE: return "Error -4 - Invalid site specified in Dictator Object";
        case ERROR_CONCORD_LINKDICTATOR_DICTATOR: return "Error -8 - Invalid Dictator ID specified in Dictator ObjeCT";
        case ERROR_CONCORD_LINKDICTATOR_REGISTERED: return "Error -16 - Dictator is already registered at this site";
        case ERROR_CONCORD_SENDFINAL_USERNAME: return "Error -1 - Invalid username or password specified in Config";
        case ERROR_CONCORD_SENDFINAL_JOBID: return "Error -2 - Invalid job specified";
        case ERROR_CONCORD_SUBMITJOB_USERNAME:return "Error -1 - Invalid username or password specified in Config";
        case ERROR_CONCORD_SUBMITJOB_GROUP:return "Error -2 - Invalid group or no group specified";
        case ERROR_CONCORD_SUBMITJOB_SITE:return "Error -4 - Invalid site";
        case ERROR_CONCORD_SUBMITJOB_DICTATOR:return "Error -8 - Invalid Dictator";
        case ERROR_CONCORD_SUBMITJOB_REGISTERED:return "Error -16 - Dictator is not registered with this site";
        case ERROR_CONCORD_SUBMITJOB_AUDIO:return "Error -32 - Invalid audio format specified";
        case ERROR_CONCORD_SUBMITJOB_TRANSFER:return "Error -64 - Failed to transfer audio file ";
        // -528 prints as -128, the value left after removing the group's 400.
        case ERROR_CONCORD_SUBMITJOB_DOCTYPE:return "Error -128 - Invalid Document Type specified";
        case ERROR_CONCORD_VALIDATE_USERNAME:return "Error -1 - Invalid username or password specified in Config";
        case ERROR_CONCORD_VALIDATE_DICTATORSITE:return "Error -2 - Invalid dictator/site combination";
        case ERROR_CONCORD_SCORE_USERNAME:return "Error -1 - Invalid username or password specified in Config";
        case ERROR_CONCORD_SCORE_DICTATORSITE:return "Error -2 - Invalid dictator/site combination";
        case ERROR_CONCORD_GETDRAFT_USERNAME:return "Error -1 - Invalid username or password specified in Config";
        case ERROR_CONCORD_GETDRAFT_NOTAVAILABLE:return "Error -2 - VR draft not available";
        case ERROR_CONCORD_GETDRAFT_DOWNLOAD:return "Error -4 - Failed to download VR draft from system";
        case ERROR_CONCORD_GETDRAFT_QUALITYFAILURE:return "Error -8 - Failed Minimum Author Score";
        case ERROR_CONCORD_DECLINEDRAFT_USERNAME:return "Error -1 - Invalid username or password specified in Config";
        case ERROR_CONCORD_DECLINEDRAFT_NOTAVAILABLE:return "Error -2 - VR draft not available";
        case ERROR_CONCORD_FINAL_USERNAME:return "Error -1 - Invalid username or password specified in Config";
        case ERROR_CONCORD_FINAL_JOBID:return "Error -2 - Invalid JobID specified";
        // Any unlisted code, including ERROR_1 to ERROR_64, gets the 999 text.
        default: return "999 - An unexpected error occurred.";
        }
    }
}
