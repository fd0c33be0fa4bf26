using System;

/// <summary>
/// Result codes grouped by range: 0-2 normal endings, 100s user and arguments, 150s files, 160s
/// INI, 170s network, 200s audio and virtual device.
/// </summary>
internal class CNResult
{
    /// <summary>
    /// Values must stay distinct: a duplicate value makes the switch in ToString fail to compile.
    /// </summary>
    public const  int ERROR_SUCCESS                       = 0;       // The operation completed successfully.
    public const  int ERROR_EXIT                          = 1;       // The program exited successfully
    public const  int ERROR_CANCELLED                     = 2;       // User Cancel 
    public const  int ERROR_INVALID_USER                  = 100;     // The specified user is not correct.
    public const  int ERROR_ARGUMNETS_INVALID             = 110;     // One or more arguments are not correct.
    public const  int ERROR_ARGUMENTS_INCORRECT_NUMBER    = 111;     // Invalid number of Arguments passed to this application.
    public const  int ERROR_ARGUMENTS_ZERO                = 113;     // This was stated without arguments.

    public const int ERROR_FILE_MISSING                   = 150;     // The system cannot find the file specified.
    public const int ERROR_FILE_DENIED                    = 151;     // Unable to access the specified file.
    public const int ERROR_FILE_CREATION                  = 152;     // The directory or file cannot be created.
    public const int ERROR_WRITING_INI                    = 160;     // Cannot write to the INI file.
    public const int ERROR_READING_INI                    = 161;     // Cannot read INI file.


    public const int ERROR_NETWORK_DENIED                 = 171;	    // Network access is denied.

    public const int ERROR_VIRTUAL_IS_NULL                = 200;	    // Virtual Device is Null - terminating...
    public const int ERROR_CONVERTING_AUDIO               = 201;	    // Unexpected error in converting audio file.
    public const int ERROR_DS2_SDK_ERROR                  = 202;	    // FileDownloadDSKResult Error.
    public const int ERROR_VIRTUAL_DEVICE                 = 203;	    // Virtual Device creation failed - terminating...
    /// <summary>
    /// Also the start value of CNGlobal.gExitCode.
    /// </summary>
    public const int ERROR_UNKNOWN                        = 999;      // An unexpected error occurred.
	
    /// <summary>
    /// Each message starts with its own code so a logged line shows the number as well as the text.
    /// </summary>
    public static String ToString(int ERR)
    {
        switch (ERR)                    // Languages Strings
        {
            case ERROR_SUCCESS:         return "0 - The operation completed successfully.";
            case ERROR_EXIT:            return "1 - The program exited successfully.";
            case ERROR_CANCELLED:       return "2 - User Canceled successfully.";


            case ERROR_INVALID_USER:            return "100 - The specified user is not correct.";
            case ERROR_ARGUMNETS_INVALID:       return "110 - One or more arguments are not correct.";
            case ERROR_ARGUMENTS_INCORRECT_NUMBER: return "111 - Invalid number of Arguments passed to this application.";
            case ERROR_ARGUMENTS_ZERO:          return "113 - This was stated without arguments.";

            case ERROR_FILE_MISSING:            return "150 - The system cannot find the file specified.";
            case ERROR_FILE_DENIED:             return "151 - Unable to access the specified file.";
            case ERROR_FILE_CREATION:           return "152 - The directory or file cannot be created.";

            case ERROR_WRITING_INI:             return "160 - Cannot write to the INI file.";
            case ERROR_READING_INI:             return "161 - Cannot read INI file.";

            // 170 has no named constant, so callers must pass the literal to get this message.
            case 170:                           return "170 - The network is busy.";
            case ERROR_NETWORK_DENIED:          return "171 - Network access is denied.";

            case ERROR_VIRTUAL_IS_NULL:         return "200 - Virtual Device is Null - terminating...";
            case ERROR_CONVERTING_AUDIO:        return "201 - Unexpected error in converting audio file";
            case ERROR_DS2_SDK_ERROR:           return "202 - FileDownloadDSKResult Error.";
            case ERROR_VIRTUAL_DEVICE:          return "203 - Virtual Device creation failed - terminating...";

            // Any code not listed, including 999 itself, returns the 999 message, so a new
            // constant needs a case here or it reports as unknown.
            default:                    return "999 - An unexpected error occurred."; 
        }
    }
}
