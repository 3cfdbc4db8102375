// Stand-in for the MilaNix ESQ server: the data bus behind POST /SRB. Reads the form fields
// (service, action, query, maxRows, param.<name>) and answers <response> XML with rows or an error.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace EsqServer
{
    public class Bus
    {
        static readonly HashSet<string> MergeCategories = new HashSet<string> {
            "", "Contact", "Matter", "Contract", "ContractDetail", "Event", "Staff", "Division", "Organization", "Forms" };
        readonly Db _db;
        readonly Merger _merger;

        public Bus(Db db, Merger merger) { _db = db; _merger = merger; }

        public string Handle(Dictionary<string, string> form)
        {
            try
            {
                string service, action, query, maxText;
                form.TryGetValue("service", out service);
                form.TryGetValue("action", out action);
                form.TryGetValue("query", out query);
                form.TryGetValue("maxRows", out maxText);
                int max;
                if (!int.TryParse(maxText, out max) || max <= 0) max = -1;
                var ps = new Dictionary<string, object>();
                foreach (KeyValuePair<string, string> f in form)
                {
                    if (!f.Key.StartsWith("param.")) continue;
                    string name = f.Key.Substring(6);
                    if (!Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_]*$")) throw new EsqException("Bad parameter name: " + name);
                    ps[name] = f.Value;
                }
                return RowsXml(Run(service ?? "", action ?? "", query ?? "", max, ps));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("bus error: " + e.Message);
                return ErrorXml(e.Message);
            }
        }

        List<Row> Run(string service, string action, string query, int max, Dictionary<string, object> ps)
        {
            if (service == "hdx.USR") return Login(query);
            if (service == "esq.SQL") return Sql(query, max, ps);
            if (service == "esq.TemplateMerge")
            {
                if (action != "I") throw new EsqException("esq.TemplateMerge takes action I");
                return _merger.Merge(query);
            }
            if (service.StartsWith("esq.TemplateMergeColumns")
                && MergeCategories.Contains(service.Substring("esq.TemplateMergeColumns".Length)))
                return _merger.Columns(query);
            Match m = Regex.Match(service, "^esq\\.([A-Za-z0-9]+)Table$");
            if (m.Success)
            {
                string table = Regex.Replace(m.Groups[1].Value, "(?<=[a-z0-9])([A-Z])", "_$1").ToLowerInvariant();
                if (_db.Tables.Contains(table)) return Table(table, action, query, max, ps);
            }
            throw new EsqException("Unknown service");
        }

        /// <summary>hdx.USR: "USR=name&amp;PWD=password"; one row with profile_id, or an error.</summary>
        List<Row> Login(string query)
        {
            string user = "", pwd = "";
            foreach (string part in query.Split('&'))
            {
                int eq = part.IndexOf('=');
                if (eq < 0) continue;
                if (part.Substring(0, eq) == "USR") user = part.Substring(eq + 1);
                else if (part.Substring(0, eq) == "PWD") pwd = part.Substring(eq + 1);
            }
            Dictionary<string, string> staff = _db.One(
                "select profile_id from esq.staff where profile_id = @p0 and password = @p1", user, pwd);
            if (staff == null) throw new EsqException("Invalid user name or password");
            var row = new Row();
            row.Set("profile_id", staff["profile_id"]);
            return new List<Row> { row };
        }

        /// <summary>esq.SQL: "sql=select ..." run as sent, parameters bound; names as the reader gives them.</summary>
        List<Row> Sql(string query, int max, Dictionary<string, object> ps)
        {
            string sql = Value(query, "sql").Trim();
            if (!sql.StartsWith("select", StringComparison.OrdinalIgnoreCase)) throw new EsqException("Only select is allowed");
            return _db.Read(_db.Command(sql, ps), max, "");
        }

        /// <summary>esq.&lt;Name&gt;Table: R with "where=&lt;clause&gt;", I with param.* columns, U with "guid=&lt;n&gt;".</summary>
        List<Row> Table(string table, string action, string query, int max, Dictionary<string, object> ps)
        {
            string prefix = "esq." + table + ".";
            if (action == "R")
            {
                string clause = query.Trim().Length == 0 ? "" : Value(query, "where").Trim();
                if (clause.Length > 0 && !Regex.IsMatch(clause, "^order\\s+by\\s", RegexOptions.IgnoreCase))
                    clause = "where " + clause;
                string sql = "select * from esq." + table + " " + clause + "\nlimit " + max;
                List<Row> rows = _db.Read(_db.Command(sql, ps), -1, prefix);
                if (table == "staff") // passwords stay on the server
                    foreach (Row r in rows) r.RemoveAll(f => f.Key == "esq.staff.password");
                return rows;
            }

            var columns = new HashSet<string>(_db.Columns(table), StringComparer.OrdinalIgnoreCase);
            var set = new List<string>();
            foreach (string name in ps.Keys)
            {
                if (!columns.Contains(name)) throw new EsqException("No column " + name + " in " + table);
                if (!name.Equals("guid", StringComparison.OrdinalIgnoreCase)) set.Add(name);
            }
            string guid;
            if (action == "I")
            {
                _db.Exec(set.Count == 0
                    ? "insert into esq." + table + " default values"
                    : "insert into esq." + table + " (" + string.Join(", ", set) + ") values (@" + string.Join(", @", set) + ")", ps);
                guid = _db.LastId();
            }
            else if (action == "U")
            {
                long g;
                if (!long.TryParse(Value(query, "guid").Trim(), out g)) throw new EsqException("U needs guid=<integer>");
                if (set.Count == 0) throw new EsqException("Nothing to update");
                var assign = new List<string>();
                foreach (string name in set) assign.Add(name + " = @" + name);
                ps["guid"] = g;
                if (_db.Exec("update esq." + table + " set " + string.Join(", ", assign) + " where guid = @guid", ps) == 0)
                    throw new EsqException("No " + table + " row with guid " + g);
                guid = g.ToString();
            }
            else throw new EsqException("Unknown action " + action);
            var row = new Row();
            row.Set(prefix + "guid", guid);
            return new List<Row> { row };
        }

        /// <summary>The text after "key=" (split at the first '='); an error if the key differs.</summary>
        static string Value(string query, string key)
        {
            int eq = query.IndexOf('=');
            if (eq < 0 || query.Substring(0, eq).Trim() != key) throw new EsqException("Query must be " + key + "=...");
            return query.Substring(eq + 1);
        }

        public static string RowsXml(List<Row> rows)
        {
            var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?><response>");
            foreach (Row row in rows)
            {
                sb.Append("<row>");
                foreach (KeyValuePair<string, string> f in row)
                    sb.Append("<field name=\"").Append(Escape(f.Key)).Append("\">").Append(Escape(f.Value)).Append("</field>");
                sb.Append("</row>");
            }
            return sb.Append("</response>").ToString();
        }

        public static string ErrorXml(string message)
        {
            message = Regex.Replace(message, "\\s*\\r?\\n\\s*", ": "); // SQLite puts a line break after "SQLite error"
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><response><error>" + Escape(message) + "</error></response>";
        }

        static string Escape(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in s)
            {
                if (c == '&') sb.Append("&amp;");
                else if (c == '<') sb.Append("&lt;");
                else if (c == '>') sb.Append("&gt;");
                else if (c == '"') sb.Append("&quot;");
                else if (c == '\r') sb.Append("&#13;");
                else if (c >= ' ' || c == '\n' || c == '\t') sb.Append(c); // other control characters are not XML
            }
            return sb.ToString();
        }
    }
}
