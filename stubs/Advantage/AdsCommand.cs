// Stand-in for Advantage.Data.Provider.AdsCommand and AdsDataAdapter, over SQLite. Advantage SQL
// is handed to SQLite after two changes: each table the statement names is attached and named by
// its attachment, and "SELECT TOP n" becomes "LIMIT n". [bracket] names, :name parameters and
// True/False are SQLite's own. A TableDirect command opens its table as an AdsExtendedReader.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace Advantage.Data.Provider
{
    public class AdsCommand
    {
        public AdsCommand()
        {
            CommandType = CommandType.Text;
            Parameters = new List<AdsParameter>();
        }

        public AdsCommand(string commandText, AdsConnection connection)
            : this()
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public AdsConnection Connection { get; set; }

        /// <summary>
        /// This stub stores CommandTimeout but never applies it, so a command runs until SQLite
        /// finishes; the Advantage class uses it as the wait before an execution attempt is
        /// abandoned with an error.
        /// </summary>
        public int CommandTimeout { get; set; }

        public CommandType CommandType { get; set; }

        public List<AdsParameter> Parameters { get; private set; }

        public AdsDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public AdsDataReader ExecuteReader(CommandBehavior behavior)
        {
            AdsDataReader reader = new AdsDataReader();
            using (SqliteCommand cmd = Prepare())
            {
                // Only SchemaOnly is honoured here and other behaviours such as CloseConnection
                // are ignored, whereas an ADO.NET provider closes the connection when a reader
                // opened with CloseConnection is closed.
                reader.Load(cmd, behavior == CommandBehavior.SchemaOnly, null);
            }
            return reader;
        }

        public object ExecuteScalar()
        {
            AdsDataReader reader = ExecuteReader();
            return reader.Read() ? reader.GetValue(0) : null;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Prepare())
            {
                try
                {
                    return cmd.ExecuteNonQuery();
                }
                catch (SqliteException e)
                {
                    throw AdsException.From(e);
                }
            }
        }

        public AdsExtendedReader ExecuteExtendedReader()
        {
            return ExecuteExtendedReader(CommandBehavior.Default);
        }

        /// <summary>
        /// The command text is the table's name; the reader holds its rows in record order.
        /// </summary>
        public AdsExtendedReader ExecuteExtendedReader(CommandBehavior behavior)
        {
            return new AdsExtendedReader(Connection, Connection.AttachTable(CommandText, false), behavior == CommandBehavior.SchemaOnly);
        }

        private SqliteCommand Prepare()
        {
            if (Connection == null)
                throw new InvalidOperationException("The command has no connection.");

            SqliteCommand cmd = new SqliteCommand(new AdsSql(Connection).Translate(CommandText), Connection.Sqlite);
            foreach (AdsParameter p in Parameters)
            {
                string name = p.ParameterName;
                if (name.Length == 0 || ":@$".IndexOf(name[0]) < 0)
                    name = ":" + name;
                cmd.Parameters.AddWithValue(name, AdsValue.ToStore(p.Value, null));
            }
            return cmd;
        }
    }

    internal class AdsSql
    {
        private static readonly Regex Literal = new Regex(@"'(?:[^']|'')*'");
        private static readonly Regex TableName = new Regex(@"\b(FROM|JOIN|INTO|UPDATE|TABLE)(\s+)(\[[^\]]+\]|""[^""]+""|[^\s,;()\[\]""]+)", RegexOptions.IgnoreCase);
        private static readonly Regex Top = new Regex(@"\bSELECT\s+TOP\s+(\d+)\b", RegexOptions.IgnoreCase);
        private static readonly Regex Create = new Regex(@"^\s*CREATE\s+TABLE\b", RegexOptions.IgnoreCase);

        private AdsConnection m_Connection;
        private string m_Limit;
        private bool m_Create;

        internal AdsSql(AdsConnection connection)
        {
            m_Connection = connection;
        }

        /// <summary>
        /// Rewrites only the text outside string literals, so a message that holds "FROM x" is
        /// stored as written.
        /// </summary>
        internal string Translate(string sql)
        {
            m_Create = Create.IsMatch(sql);
            StringBuilder sb = new StringBuilder();
            int last = 0;
            foreach (Match literal in Literal.Matches(sql))
            {
                sb.Append(Code(sql.Substring(last, literal.Index - last)));
                sb.Append(literal.Value);
                last = literal.Index + literal.Length;
            }
            sb.Append(Code(sql.Substring(last)));

            string result = sb.ToString();
            if (m_Limit != null)
                result = result.TrimEnd().TrimEnd(';') + " LIMIT " + m_Limit;
            return result;
        }

        private string Code(string part)
        {
            part = Top.Replace(part, m => { m_Limit = m.Groups[1].Value; return "SELECT"; });
            return TableName.Replace(part, m =>
            {
                string name = m.Groups[3].Value.Trim('[', ']', '"');
                bool create = m_Create && m.Groups[1].Value.Equals("TABLE", StringComparison.OrdinalIgnoreCase);
                return m.Groups[1].Value + m.Groups[2].Value + m_Connection.AttachTable(name, create);
            });
        }
    }

    public class AdsDataAdapter : IDisposable
    {
        public AdsDataAdapter()
        {
        }

        public AdsDataAdapter(AdsCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public AdsCommand SelectCommand { get; set; }

        public AdsCommand InsertCommand { get; set; }

        public AdsCommand UpdateCommand { get; set; }

        public AdsCommand DeleteCommand { get; set; }

        public int Fill(DataSet dataSet)
        {
            return Fill(dataSet, "Table");
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            DataTable table = dataSet.Tables.Contains(srcTable) ? dataSet.Tables[srcTable] : dataSet.Tables.Add(srcTable);
            return Fill(table);
        }

        /// <summary>
        /// As an ADO.NET adapter does, a closed connection is opened for the fill and closed after.
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            AdsConnection conn = SelectCommand.Connection;
            bool wasOpen = conn.State == ConnectionState.Open;
            if (!wasOpen)
                conn.Open();
            try
            {
                return SelectCommand.ExecuteReader().CopyTo(dataTable);
            }
            finally
            {
                if (!wasOpen)
                    conn.Close();
            }
        }

        public void Dispose()
        {
        }
    }
}
