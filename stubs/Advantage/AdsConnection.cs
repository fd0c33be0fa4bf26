// Stand-in for Advantage.Data.Provider.AdsConnection (the ADS database engine), over SQLite.
// "Data Source" names a folder of free tables, or a data dictionary (.add) whose tables lie in
// the dictionary's folder. Each table is one SQLite file named <folder>/<TABLE>.ADT holding one
// table. SQL may name a table plainly or by path ([<root>\system\sites\A1\MPI]); each table a
// statement names is attached to the connection. ServerType, passwords and encryption are read
// past: the tables are plain SQLite files.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Microsoft.Data.Sqlite;

namespace Advantage.Data.Provider
{
    public class AdsConnection : IDisposable
    {
        private const int MaxAttached = 10;

        private SqliteConnection m_Sqlite;
        private Dictionary<string, string> m_Attached = new Dictionary<string, string>();

        public AdsConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        public ConnectionState State { get; private set; }

        /// <summary>
        /// The folder that holds the tables: the data source itself, or the folder of a .add file.
        /// </summary>
        internal string Folder { get; private set; }

        internal SqliteConnection Sqlite
        {
            get
            {
                if (State != ConnectionState.Open)
                    throw new InvalidOperationException("The connection is not open.");
                return m_Sqlite;
            }
        }

        public void Open()
        {
            string dataSource = null;
            foreach (string part in (ConnectionString ?? "").Split(';'))
            {
                int pos = part.IndexOf('=');
                if (pos > 0 && part.Substring(0, pos).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    dataSource = part.Substring(pos + 1).Trim();
            }
            if (String.IsNullOrEmpty(dataSource))
                throw new AdsException(AdsException.AE_SQL_ERROR, "The connection string names no Data Source.");

            string folder = AdsPath.Resolve(dataSource);
            if (folder.EndsWith(".add", StringComparison.OrdinalIgnoreCase))
                folder = Path.GetDirectoryName(folder);
            Folder = folder;

            m_Sqlite = new SqliteConnection("Data Source=:memory:;Pooling=False");
            m_Sqlite.Open();
            m_Attached.Clear();
            State = ConnectionState.Open;
        }

        public void Close()
        {
            if (m_Sqlite != null)
            {
                m_Sqlite.Dispose();
                m_Sqlite = null;
            }
            m_Attached.Clear();
            State = ConnectionState.Closed;
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Attaches the table file (once per connection) and returns the qualified name of the
        /// table in it, e.g. t0.[REPORTS]. create makes a new file; otherwise the file must exist.
        /// </summary>
        internal string AttachTable(string tableName, bool create)
        {
            string file = TableFile(tableName);
            bool exists = File.Exists(file);
            if (create && exists)
                throw new AdsException(AdsException.AX_SQL_TABLE_ALREADY_EXISTS, "The table already exists: " + tableName);
            if (!create && !exists)
                throw new AdsException(AdsException.AE_TABLE_NOT_FOUND, "File not found: " + file);

            string alias;
            if (!m_Attached.TryGetValue(file, out alias))
            {
                if (m_Attached.Count >= MaxAttached)
                {
                    foreach (string old in m_Attached.Values)
                        Run("DETACH DATABASE " + old, null);
                    m_Attached.Clear();
                }
                alias = "t" + m_Attached.Count;
                Run("ATTACH DATABASE $file AS " + alias, file);
                m_Attached.Add(file, alias);
            }

            string inner = Path.GetFileNameWithoutExtension(file);
            if (!create)
            {
                using (SqliteCommand cmd = new SqliteCommand("SELECT name FROM " + alias + ".sqlite_master WHERE type = 'table' LIMIT 1", m_Sqlite))
                {
                    object name = cmd.ExecuteScalar();
                    if (name == null)
                        throw new AdsException(AdsException.AE_BAD_TABLE_STRUCTURE, "No table in file: " + file);
                    inner = name.ToString();
                }
            }
            return alias + ".[" + inner + "]";
        }

        private void Run(string sql, string file)
        {
            using (SqliteCommand cmd = new SqliteCommand(sql, Sqlite))
            {
                if (file != null)
                    cmd.Parameters.AddWithValue("$file", file);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A plain name lies in the data source folder; a name with a path is taken as a path
        /// (absolute, or under the folder). ".ADT" is added unless the name has it.
        /// </summary>
        private string TableFile(string tableName)
        {
            string name = tableName.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
            if (!name.EndsWith(".ADT", StringComparison.OrdinalIgnoreCase))
                name += ".ADT";
            return AdsPath.Resolve(Path.Combine(Folder, name));
        }
    }

    /// <summary>
    /// Windows names are not case-sensitive: a path that does not exist as written is looked up
    /// one part at a time without regard to case. Parts that exist in no case stay as written.
    /// </summary>
    internal static class AdsPath
    {
        internal static string Resolve(string path)
        {
            path = path.Replace('\\', Path.DirectorySeparatorChar);
            if (File.Exists(path) || Directory.Exists(path) || !Path.IsPathRooted(path))
                return path;

            string[] parts = path.Split(new char[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
            string current = Path.GetPathRoot(path);
            foreach (string part in parts)
            {
                string next = Path.Combine(current, part);
                if (!File.Exists(next) && !Directory.Exists(next) && Directory.Exists(current))
                {
                    foreach (string entry in Directory.GetFileSystemEntries(current))
                    {
                        if (String.Equals(Path.GetFileName(entry), part, StringComparison.OrdinalIgnoreCase))
                        {
                            next = entry;
                            break;
                        }
                    }
                }
                current = next;
            }
            return current;
        }
    }
}
