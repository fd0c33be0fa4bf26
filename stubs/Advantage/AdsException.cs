// Stand-in for Advantage.Data.Provider.AdsException: an engine error with its ADS error number.
using System;
using Microsoft.Data.Sqlite;

namespace Advantage.Data.Provider
{
    public class AdsException : Exception
    {
        internal const int AX_SQL_TABLE_ALREADY_EXISTS = 2010;
        internal const int AX_SQL_SYNTAX_ERROR_UNEXPECTED = 2115;
        internal const int AX_SQL_COLUMN_NOT_FOUND = 2121;
        internal const int AE_BAD_TABLE_STRUCTURE = 7016;
        internal const int AE_TABLE_NOT_FOUND = 7041;
        internal const int AE_DUPLICATE_KEY = 7057;
        internal const int AE_SQL_ERROR = 7200;

        public AdsException(int number, string message)
            : base("Error " + number + ": " + message)
        {
            Number = number;
        }

        public int Number { get; private set; }

        /// <summary>
        /// Gives a SQLite error the number the ADS engine uses for the same fault.
        /// </summary>
        internal static AdsException From(SqliteException e)
        {
            string msg = e.Message.ToLowerInvariant();
            int number = AE_SQL_ERROR;
            if (msg.Contains("no such table"))
                number = AE_TABLE_NOT_FOUND;
            else if (msg.Contains("no such column") || msg.Contains("has no column"))
                number = AX_SQL_COLUMN_NOT_FOUND;
            else if (msg.Contains("syntax error"))
                number = AX_SQL_SYNTAX_ERROR_UNEXPECTED;
            else if (msg.Contains("already exists"))
                number = AX_SQL_TABLE_ALREADY_EXISTS;
            else if (msg.Contains("unique constraint"))
                number = AE_DUPLICATE_KEY;
            return new AdsException(number, e.Message);
        }
    }

    /// <summary>
    /// Holds only a name and a value; the provider's AdsParameter, as an ADO.NET parameter, also
    /// carries a type, a direction and a size.
    /// </summary>
    public class AdsParameter
    {
        public AdsParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }
}
