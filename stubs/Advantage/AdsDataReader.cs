// Stand-in for Advantage.Data.Provider.AdsDataReader and AdsExtendedReader, over SQLite. A reader
// holds the rows of its query; values come back typed by the column's declared ADS type
// (Logical as bool, Date and Timestamp as DateTime, Numeric and Double as double, Integer as int,
// Char and Memo as string). The extended reader is a table cursor: Filter (an xBase condition in
// the form Advantage SQL also reads, e.g. reportkey ='x' AND site='y') selects the rows, and
// SetValue/AppendRecord/WriteRecord change the table.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace Advantage.Data.Provider
{
    /// <summary>
    /// The provider's AdsDataReader is an ADO.NET data reader (IDataReader); this stub implements
    /// no such interface, and outside callers get only Read, GetValue, Close and GetSchemaTable,
    /// plus what AdsExtendedReader adds.
    /// </summary>
    public class AdsDataReader
    {
        internal List<string> m_Names = new List<string>();
        internal List<string> m_Types = new List<string>();
        internal List<object[]> m_Rows = new List<object[]>();
        internal int m_Position = -1;

        internal AdsDataReader()
        {
        }

        /// <summary>
        /// Runs the command and keeps its rows. With rowIds given, the first column is the rowid,
        /// kept apart from the fields.
        /// </summary>
        internal void Load(SqliteCommand cmd, bool schemaOnly, List<long> rowIds)
        {
            m_Names.Clear();
            m_Types.Clear();
            m_Rows.Clear();
            m_Position = -1;
            int first = rowIds == null ? 0 : 1;
            try
            {
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    for (int i = first; i < reader.FieldCount; i++)
                    {
                        m_Names.Add(reader.GetName(i));
                        m_Types.Add(reader.GetDataTypeName(i));
                    }
                    while (!schemaOnly && reader.Read())
                    {
                        object[] row = new object[m_Names.Count];
                        for (int i = 0; i < row.Length; i++)
                            row[i] = AdsValue.FromStore(reader.GetValue(i + first), m_Types[i]);
                        m_Rows.Add(row);
                        if (rowIds != null)
                            rowIds.Add(reader.GetInt64(0));
                    }
                }
            }
            catch (SqliteException e)
            {
                throw AdsException.From(e);
            }
        }

        public bool Read()
        {
            if (m_Position < m_Rows.Count)
                m_Position++;
            return m_Position < m_Rows.Count;
        }

        public object GetValue(int ordinal)
        {
            return CurrentRow()[ordinal];
        }

        public void Close()
        {
            m_Position = m_Rows.Count;
        }

        public DataTable GetSchemaTable()
        {
            // This schema table has only ColumnName and DataType, one row per field; the
            // provider's GetSchemaTable, like other ADO.NET readers, also fills columns such as
            // ColumnOrdinal, ColumnSize and AllowDBNull.
            DataTable schema = new DataTable("SchemaTable");
            schema.Columns.Add("ColumnName", typeof(string));
            schema.Columns.Add("DataType", typeof(Type));
            for (int i = 0; i < m_Names.Count; i++)
                schema.Rows.Add(m_Names[i], AdsValue.FieldType(m_Types[i]));
            return schema;
        }

        internal virtual object[] CurrentRow()
        {
            if (m_Position < 0 || m_Position >= m_Rows.Count)
                throw new InvalidOperationException("No current record.");
            return m_Rows[m_Position];
        }

        internal int CopyTo(DataTable table)
        {
            for (int i = 0; i < m_Names.Count; i++)
            {
                if (!table.Columns.Contains(m_Names[i]))
                    table.Columns.Add(m_Names[i], AdsValue.FieldType(m_Types[i]));
            }
            foreach (object[] row in m_Rows)
            {
                DataRow dr = table.NewRow();
                for (int i = 0; i < m_Names.Count; i++)
                    dr[m_Names[i]] = row[i];
                table.Rows.Add(dr);
            }
            return m_Rows.Count;
        }
    }

    public class AdsExtendedReader : AdsDataReader
    {
        public enum FilterOption
        {
            IgnoreFilters
        }

        private AdsConnection m_Connection;
        private string m_Table;
        private bool m_SchemaOnly;
        private string m_Filter;
        private List<long> m_RowIds = new List<long>();
        private object[] m_Append;
        private Dictionary<int, object> m_Changes = new Dictionary<int, object>();

        internal AdsExtendedReader(AdsConnection connection, string table, bool schemaOnly)
        {
            m_Connection = connection;
            m_Table = table;
            m_SchemaOnly = schemaOnly;
            Query();
        }

        /// <summary>
        /// Kept for the callers; rows come in record order whatever the index.
        /// </summary>
        public string ActiveIndex { get; set; }

        public string Filter
        {
            get { return m_Filter; }
            // The filter text goes as it stands after WHERE in a SQLite query, so only conditions
            // SQLite also reads select rows; Advantage filters also take xBase forms such as .AND.
            // or DTOS(), which raise an AdsException here.
            set
            {
                m_Filter = value;
                Query();
            }
        }

        public bool EOF
        {
            get { return m_Rows.Count == 0 || m_Position >= m_Rows.Count; }
        }

        public bool NextResult()
        {
            return false;
        }

        public int GetRecordCount(FilterOption option)
        {
            using (SqliteCommand cmd = new SqliteCommand("SELECT COUNT(*) FROM " + m_Table, m_Connection.Sqlite))
            {
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        public int GetOrdinal(string name)
        {
            for (int i = 0; i < m_Names.Count; i++)
            {
                if (String.Equals(m_Names[i], name, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            throw new IndexOutOfRangeException("Column not found: " + name);
        }

        public string GetString(int ordinal, bool trim)
        {
            string value = Convert.ToString(GetValue(ordinal), CultureInfo.InvariantCulture);
            return trim ? value.Trim() : value;
        }

        public void SetValue(int ordinal, object value)
        {
            CurrentRow()[ordinal] = value;
            m_Changes[ordinal] = value;
        }

        /// <summary>
        /// Starts a new, empty record; WriteRecord adds it to the table.
        /// </summary>
        public void AppendRecord()
        {
            m_Append = new object[m_Names.Count];
            for (int i = 0; i < m_Append.Length; i++)
                m_Append[i] = DBNull.Value;
            m_Changes.Clear();
        }

        public void WriteRecord()
        {
            using (SqliteCommand cmd = new SqliteCommand("", m_Connection.Sqlite))
            {
                List<string> names = new List<string>();
                List<string> values = new List<string>();
                foreach (KeyValuePair<int, object> change in m_Changes)
                {
                    names.Add("[" + m_Names[change.Key] + "]");
                    values.Add("$p" + change.Key);
                    cmd.Parameters.AddWithValue("$p" + change.Key, AdsValue.ToStore(change.Value, m_Types[change.Key]));
                }

                if (m_Append != null)
                {
                    cmd.CommandText = names.Count == 0
                        ? "INSERT INTO " + m_Table + " DEFAULT VALUES"
                        : "INSERT INTO " + m_Table + " (" + String.Join(", ", names.ToArray()) + ") VALUES (" + String.Join(", ", values.ToArray()) + ")";
                }
                else
                {
                    if (names.Count == 0)
                        return;
                    for (int i = 0; i < names.Count; i++)
                        names[i] = names[i] + " = " + values[i];
                    cmd.CommandText = "UPDATE " + m_Table + " SET " + String.Join(", ", names.ToArray()) + " WHERE rowid = $rowid";
                    cmd.Parameters.AddWithValue("$rowid", m_RowIds[m_Position]);
                }

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (SqliteException e)
                {
                    throw AdsException.From(e);
                }
            }

            if (m_Append != null)
            {
                using (SqliteCommand cmd = new SqliteCommand("SELECT last_insert_rowid()", m_Connection.Sqlite))
                {
                    m_RowIds.Add(Convert.ToInt64(cmd.ExecuteScalar()));
                }
                m_Rows.Add(m_Append);
                m_Position = m_Rows.Count - 1;
                m_Append = null;
            }
            m_Changes.Clear();
        }

        internal override object[] CurrentRow()
        {
            return m_Append ?? base.CurrentRow();
        }

        private void Query()
        {
            string sql = "SELECT rowid, * FROM " + m_Table;
            if (!String.IsNullOrEmpty(m_Filter))
                sql += " WHERE " + m_Filter;
            m_RowIds.Clear();
            using (SqliteCommand cmd = new SqliteCommand(sql, m_Connection.Sqlite))
            {
                Load(cmd, m_SchemaOnly, m_RowIds);
            }
        }
    }

    /// <summary>
    /// Values between the declared ADS column types and what SQLite stores.
    /// </summary>
    internal static class AdsValue
    {
        internal static Type FieldType(string declType)
        {
            string t = (declType ?? "").ToUpperInvariant();
            if (t.StartsWith("LOGICAL"))
                return typeof(bool);
            if (t.StartsWith("DATE") || t.StartsWith("TIMESTAMP") || t.StartsWith("MODTIME"))
                return typeof(DateTime);
            if (t.StartsWith("NUMERIC") || t.StartsWith("DOUBLE") || t.StartsWith("MONEY") || t.StartsWith("CURDOUBLE"))
                return typeof(double);
            if (t.StartsWith("INTEGER") || t.StartsWith("SHORT") || t.StartsWith("AUTOINC"))
                return typeof(int);
            if (t.Contains("CHAR") || t.Contains("MEMO") || t.Contains("TEXT"))
                return typeof(string);
            return typeof(object);
        }

        internal static object FromStore(object raw, string declType)
        {
            Type type = FieldType(declType);
            if (raw == null || raw is DBNull)
                return DBNull.Value;
            if (type == typeof(string))
                return Convert.ToString(raw, CultureInfo.InvariantCulture);
            if (type == typeof(object))
                return raw;
            if (raw is string && ((string)raw).Trim().Length == 0)
                return DBNull.Value;
            try
            {
                if (type == typeof(bool))
                {
                    string text = raw as string;
                    if (text != null)
                        return Array.IndexOf(new string[] { "TRUE", "T", "Y", "1" }, text.Trim().ToUpperInvariant()) >= 0;
                    return Convert.ToInt64(raw) != 0;
                }
                if (type == typeof(DateTime))
                {
                    DateTime date;
                    string text = Convert.ToString(raw, CultureInfo.InvariantCulture);
                    if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) || DateTime.TryParse(text, out date))
                        return date;
                    return DBNull.Value;
                }
                return Convert.ChangeType(raw, type, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return DBNull.Value;
            }
        }

        internal static object ToStore(object value, string declType)
        {
            if (value == null || value is DBNull)
                return DBNull.Value;
            if (value is bool)
                return (bool)value ? 1 : 0;
            if (value is DateTime)
            {
                bool dateOnly = (declType ?? "").ToUpperInvariant().StartsWith("DATE");
                return ((DateTime)value).ToString(dateOnly ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            return value;
        }
    }
}
