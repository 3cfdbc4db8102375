// Stand-in for the MilaNix ESQ server: its database. An in-memory main database with
// <data>/esq.db attached as schema "esq", so clauses like esq.staff.profile_id run as written.
// A new esq.db is filled from esq.sql (beside the exe) and the seed files are copied.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Mono.Data.Sqlite;

namespace EsqServer
{
    /// <summary>One answer row: field name and value, in order. Null values are left out.</summary>
    public class Row : List<KeyValuePair<string, string>>
    {
        public void Set(string name, string value)
        {
            if (value != null) Add(new KeyValuePair<string, string>(name, value));
        }
    }

    /// <summary>An error whose message goes back to the caller as &lt;error&gt;.</summary>
    public class EsqException : Exception
    {
        public EsqException(string message) : base(message) { }
    }

    public class Db
    {
        readonly SqliteConnection _con;
        /// <summary>The tables of the esq schema (snake_case names).</summary>
        public readonly HashSet<string> Tables = new HashSet<string>();

        public Db(string data, string exeDir)
        {
            Directory.CreateDirectory(data);
            _con = new SqliteConnection("Data Source=:memory:");
            _con.Open();
            Exec("ATTACH DATABASE @p0 AS esq", Path.Combine(data, "esq.db"));
            bool fresh = Convert.ToInt64(Scalar("select count(*) from esq.sqlite_master")) == 0;
            if (fresh)
            {
                using (SqliteTransaction t = _con.BeginTransaction())
                {
                    Exec(File.ReadAllText(Path.Combine(exeDir, "esq.sql")));
                    t.Commit();
                }
            }
            foreach (string dir in new[] { "repository", "doc_templates" })
            {
                string target = Path.Combine(data, dir), source = Path.Combine(exeDir, "seed", dir);
                Directory.CreateDirectory(target);
                if (!fresh || !Directory.Exists(source)) continue;
                foreach (string f in Directory.GetFiles(source))
                {
                    string to = Path.Combine(target, Path.GetFileName(f));
                    if (!File.Exists(to)) File.Copy(f, to);
                }
            }
            foreach (string t in Strings("select name from esq.sqlite_master where type='table'")) Tables.Add(t);
        }

        /// <summary>A plain file name: no path separators, no "..".</summary>
        public static bool SafeFileName(string name)
        {
            return !string.IsNullOrEmpty(name) && name.IndexOf('/') < 0 && name.IndexOf('\\') < 0 && !name.Contains("..");
        }

        /// <summary>A command with named parameters; a name is bound as @name.</summary>
        public SqliteCommand Command(string sql, IDictionary<string, object> ps)
        {
            SqliteCommand cmd = _con.CreateCommand();
            cmd.CommandText = sql;
            if (ps != null)
                foreach (KeyValuePair<string, object> p in ps)
                    cmd.Parameters.AddWithValue("@" + p.Key, p.Value ?? DBNull.Value);
            return cmd;
        }

        /// <summary>A command whose arguments are bound as @p0, @p1, ...</summary>
        public SqliteCommand Command(string sql, params object[] args)
        {
            var ps = new Dictionary<string, object>();
            for (int i = 0; i < args.Length; i++) ps["p" + i] = args[i];
            return Command(sql, ps);
        }

        /// <summary>Reads at most max rows (max &lt; 0: all); field names are prefix + column name.</summary>
        public List<Row> Read(SqliteCommand cmd, int max, string prefix)
        {
            var rows = new List<Row>();
            using (cmd)
            using (SqliteDataReader r = cmd.ExecuteReader())
            {
                while ((max < 0 || rows.Count < max) && r.Read())
                {
                    var row = new Row();
                    for (int i = 0; i < r.FieldCount; i++) row.Set(prefix + r.GetName(i), Text(r.GetValue(i)));
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>The first row as column -> value (nulls kept as null), or null if there is none.</summary>
        public Dictionary<string, string> One(string sql, params object[] args)
        {
            using (SqliteCommand cmd = Command(sql, args))
            using (SqliteDataReader r = cmd.ExecuteReader())
            {
                if (!r.Read()) return null;
                var row = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < r.FieldCount; i++) row[r.GetName(i)] = Text(r.GetValue(i));
                return row;
            }
        }

        /// <summary>The first column of every row.</summary>
        public List<string> Strings(string sql, params object[] args)
        {
            var list = new List<string>();
            using (SqliteCommand cmd = Command(sql, args))
            using (SqliteDataReader r = cmd.ExecuteReader())
                while (r.Read()) list.Add(Text(r.GetValue(0)));
            return list;
        }

        public object Scalar(string sql, params object[] args)
        {
            using (SqliteCommand cmd = Command(sql, args)) return cmd.ExecuteScalar();
        }

        public int Exec(string sql, params object[] args)
        {
            using (SqliteCommand cmd = Command(sql, args)) return cmd.ExecuteNonQuery();
        }

        public int Exec(string sql, IDictionary<string, object> ps)
        {
            using (SqliteCommand cmd = Command(sql, ps)) return cmd.ExecuteNonQuery();
        }

        public string LastId()
        {
            return Text(Scalar("select last_insert_rowid()"));
        }

        /// <summary>The column names of a known esq table, in order.</summary>
        public List<string> Columns(string table)
        {
            if (!Tables.Contains(table)) throw new EsqException("Unknown table " + table);
            var cols = new List<string>();
            using (SqliteCommand cmd = Command("PRAGMA esq.table_info(" + table + ")"))
            using (SqliteDataReader r = cmd.ExecuteReader())
                while (r.Read()) cols.Add(Convert.ToString(r["name"]));
            return cols;
        }

        /// <summary>A database value as the bus sends it: integers as plain digits, NULL as null.</summary>
        public static string Text(object v)
        {
            if (v == null || v is DBNull) return null;
            if (v is double) return ((double)v).ToString("R", CultureInfo.InvariantCulture);
            if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            if (v is byte[]) return System.Text.Encoding.UTF8.GetString((byte[])v);
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }
    }
}
