/*
 * Turns an Advantage error number into a readable explanation. The catch blocks in ADSDataService
 * and CNUpdateData pass the Number of a caught AdsException here and store the returned text in
 * CNGlobal.ExceptError, next to the raw number in CNGlobal.ExceptCode. A private integer constant
 * names each known number, a switch matches the code against them, and any other code gets one
 * generic message. The class keeps no state.
 */
using System.Collections.Generic;

class ADSErrorGuide
{
    /// <summary>
    /// Each constant is used as a case label in GetADSError, so it must stay a compile-time
    /// constant. Values must also stay distinct, because two equal case labels stop the switch from
    /// compiling. A new code needs both a constant here and a matching case below.
    /// </summary>
    private const int AX_SQL_TABLE_ALREADY_EXISTS = 2010;
    private const int AX_SQL_INVALID_TABLE_NAME = 2015;
    private const int AX_SQL_SYNTAX_ERROR_END = 2113;
    private const int AX_SQL_SYNTAX_ERROR_UNEXPECTED = 2115;
    private const int AX_SQL_SYNTAX_ERROR_EXTRA_CHARS = 2117;
    private const int AX_SQL_COLUMN_NOT_FOUND = 2121;
    private const int AX_SQL_INVALID_OPERATOR = 2124;
    private const int AE_COMMUNICATIONS_ERROR = 6420;
    private const int AE_ALL_USERS_CONNECTED = 7003;
    private const int AE_NO_MORE_WORK_AREAS = 7004;
    private const int AE_NO_MORE_TABLES = 7005;
    private const int AE_NO_MORE_INDEXES = 7006;
    private const int AE_TABLE_READ_ERROR = 7010;
    private const int AE_BAD_TABLE_STRUCTURE = 7016;
    private const int AE_TABLE_NOT_FOUND = 7041;
    private const int AE_DUPLICATE_KEY = 7057;
    private const int AE_NON_UNIQUE_KEY = 7059;
    private const int AE_ANOTHER_ADT_USING_DICT = 7077;
    private const int AE_ADS_FILE_BUSY = 7078;

	/// <summary>
	/// Callers reach GetADSError through the class name, so nothing needs an instance. The
	/// constructor and finalizer do no work and hold nothing.
	/// </summary>
	public ADSErrorGuide()
	{
	}

	~ADSErrorGuide()
	{
	}

    /// <summary>
    /// Gives back a non-null string for any int. For example, GetADSError(7041) matches
    /// AE_TABLE_NOT_FOUND and returns the missing-file text. GetADSError(0) or a negative number
    /// matches no case and ends with the generic message.
    /// </summary>
    public static string GetADSError(int code)
    {
        // Each matched case returns straight from the switch, so control only reaches the
        // statement after the switch for codes that no case matches.
        switch (code)
        {
            case AX_SQL_TABLE_ALREADY_EXISTS:
                return "The table named in a CREATE TABLE statement already exists.";
            case AX_SQL_INVALID_TABLE_NAME:
                return "An invalid table name or index name is specified in the SQL statement. This problem is usually the result of specifying an invalid relative path for the table or index.";
            case AX_SQL_SYNTAX_ERROR_END:
                return "The SQL parser encountered the end of the SQL statement.";
            case AX_SQL_SYNTAX_ERROR_UNEXPECTED:
                return "The SQL parser encountered an unexpected token.";
            case AX_SQL_SYNTAX_ERROR_EXTRA_CHARS:
                return "The SQL parser found unexpected tokens at the end of the SQL statement.";
            case AX_SQL_COLUMN_NOT_FOUND:
                return "The SQL engine could not find a specified column. For example, a SELECT statement referred to a column that does not exist.";
            case AX_SQL_INVALID_OPERATOR:
                return "The SQL engine encountered the use of an operator that was not compatible with the operands. For example, the LIKE operator cannot be used with date fields. Also, you cannot compare mismatched data types. For example, \"… WHERE datefield = numericfield\" is not valid.";
            case AE_COMMUNICATIONS_ERROR:
                return "The Advantage application was unable to connect to the Advantage Database Server.";
            case AE_ALL_USERS_CONNECTED:
                return "The maximum number of users are already connected to the Advantage server.";
            case AE_NO_MORE_WORK_AREAS:
                return "The maximum number of configured work areas are already in use and the Advantage server was unable to allocate more resources for additional work areas.";
            case AE_NO_MORE_TABLES:
                return "he maximum number of configured tables are already in use and the Advantage server was unable to allocate more resources for additional tables";
            case AE_NO_MORE_INDEXES:
                return "The maximum number of configured index files are already in use and the Advantage server was unable to allocate more resources for additional index files.";
            case AE_TABLE_READ_ERROR:
                return "The Advantage server was unable to read from the specified file (Possible table, memo or index).";
            case AE_BAD_TABLE_STRUCTURE:
                return "The specified table contains corrupted data in the file or field headers.";
            case AE_TABLE_NOT_FOUND:
                return "The table or index file to be opened does not exist.";
            case AE_DUPLICATE_KEY:
                return "The key value produced from this record was not unique, and the index for the current table has the UNIQUE property.";
            case AE_NON_UNIQUE_KEY:
                return "An index with the UNIQUE property was not able to be created because data in the table produced non-unique key values.";
            case AE_ANOTHER_ADT_USING_DICT:
                return "The specified data dictionary file is already opened by the Advantage Database Server and the Advantage Local Server is trying to open the same data dictionary.";
            case AE_ADS_FILE_BUSY:
                return "The user name and password supplied when connecting to an Advantage Data Dictionary were incorrect.";
            // Unlisted codes break out here rather than returning, so that the single fallback
            // return after the switch covers them all.
            default:
                break;
        }
        return "Error Unknown - Contact Technical Support";

    }

}
