// Stand-in for Access's OleDb provider (Microsoft.ACE.OLEDB.12.0), which can't be had here and
// which Mono does not implement. It holds only the System.Data.OleDb members that SecureVision and
// the player call, and does their work over SQLite (Debian's Mono.Data.Sqlite) on the file named by
// the connection string's Data Source. It takes the Access form "SELECT TOP n" that the given SQL
// uses; -1/0 for Yes/No columns need nothing.
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal SqliteConnection Sqlite;

        public OleDbConnection(string connectionString)
        {
            var cadena = new DbConnectionStringBuilder { ConnectionString = connectionString };
            Sqlite = new SqliteConnection($"Data Source={cadena["Data Source"]};FailIfMissing=True");
        }

        public void Open() => Sqlite.Open();

        public void Dispose() => Sqlite.Dispose();
    }

    public class OleDbParameter
    {
        public string ParameterName;
        public object Value;

        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }
    }

    /// <summary>As with OleDb, parameters bind by position to the ? marks; names are ignored.</summary>
    public class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter AddWithValue(string name, object value)
        {
            var p = new OleDbParameter(name, value);
            Add(p);
            return p;
        }
    }

    public class OleDbCommand : IDisposable
    {
        private readonly string sql;
        private readonly OleDbConnection con;

        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public OleDbCommand(string sql, OleDbConnection con)
        {
            this.sql = sql;
            this.con = con;
        }

        internal SqliteCommand Preparar()
        {
            string texto = Regex.Replace(sql, @"^\s*SELECT\s+TOP\s+(\d+)\s+(.*)$", "SELECT $2 LIMIT $1",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);

            var cmd = new SqliteCommand(texto, con.Sqlite);
            foreach (OleDbParameter p in Parameters)
                cmd.Parameters.Add(new SqliteParameter { Value = p.Value });
            return cmd;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Preparar())
                return cmd.ExecuteNonQuery();
        }

        public OleDbDataReader ExecuteReader() => new OleDbDataReader(Preparar().ExecuteReader());

        public void Dispose() { }
    }

    public class OleDbDataReader : IDisposable
    {
        private readonly SqliteDataReader lector;

        internal OleDbDataReader(SqliteDataReader lector) => this.lector = lector;

        public bool Read() => lector.Read();

        public object this[string name] => lector[name];

        public void Dispose() => lector.Dispose();
    }

    public class OleDbDataAdapter : IDisposable
    {
        private readonly OleDbCommand cmd;

        public OleDbDataAdapter(OleDbCommand cmd) => this.cmd = cmd;

        public int Fill(DataTable dt)
        {
            using (SqliteCommand sqlite = cmd.Preparar())
            using (SqliteDataReader lector = sqlite.ExecuteReader())
                dt.Load(lector);
            return dt.Rows.Count;
        }

        public void Dispose() { }
    }
}
