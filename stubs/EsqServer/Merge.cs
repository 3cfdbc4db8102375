// Stand-in for the MilaNix ESQ server: the template services. esq.TemplateMergeColumns[<Category>]
// lists a table's merge tokens; esq.TemplateMerge fills a template from doc_templates with a
// matter's data, stores the result in the repository and adds its attachment row.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace EsqServer
{
    public class Merger
    {
        /// <summary>Merge codes and their tables; ctd has custom fields only.</summary>
        static readonly Dictionary<string, string> Codes = new Dictionary<string, string> {
            { "con", "contact" }, { "mat", "matter" }, { "evt", "event" }, { "frm", "form" }, { "crt", "contract" },
            { "org", "organization" }, { "div", "division" }, { "sta", "staff" }, { "ctd", null } };
        /// <summary>System tokens for the merging staff member and their staff columns.</summary>
        static readonly Dictionary<string, string> UserTokens = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
            { "userid", "profile_id" }, { "userphone", "phone" }, { "usercell", "cell" }, { "useremail", "email" },
            { "userstatebar", "state_bar" }, { "useraddress", "address" }, { "useraddress2", "address2" },
            { "usercity", "city" }, { "userstate", "state" }, { "userzip", "zip" },
            { "useremployeenumber", "employee_number" }, { "usertitle", "title" } };
        static readonly Regex Block = new Regex(@"<<cs_\{([^{}]*)\} ?>>(\r?\n)?(.*?)<<es_\{\1\} ?>>(\r?\n)?", RegexOptions.Singleline);
        static readonly Regex Token = new Regex(@"<<([^<>{}]+?) ?>>");
        static readonly Regex Condition = new Regex(@"^\s*([^<>=!]+?)\s*(>=|<=|!=|=|>|<)\s*(.*?)\s*$");

        readonly Db _db;
        readonly string _data;

        public Merger(Db db, string data) { _db = db; _data = data; }

        /// <summary>"a=1;b=2": split on ';', then at the first '='; empty parts are ignored.</summary>
        static Dictionary<string, string> Options(string query)
        {
            var o = new Dictionary<string, string>();
            foreach (string part in query.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && eq < part.Length - 1) o[part.Substring(0, eq).Trim()] = part.Substring(eq + 1).Trim();
            }
            return o;
        }

        static string Opt(Dictionary<string, string> o, string key)
        {
            string v;
            return o.TryGetValue(key, out v) ? v : null;
        }

        static long Guid(Dictionary<string, string> o, string key)
        {
            long g;
            if (!long.TryParse(Opt(o, key), out g)) throw new EsqException(key + " must be an integer");
            return g;
        }

        /// <summary>One row: column name -> merge token, plus custom fields for a matter or contract type.</summary>
        public List<Row> Columns(string query)
        {
            Dictionary<string, string> o = Options(query);
            string code = Opt(o, "link_table") ?? "";
            if (!Codes.ContainsKey(code)) throw new EsqException("Unknown link_table " + code);
            string conType = Opt(o, "con_type_guid"), matType = Opt(o, "type_guid");
            long g;
            if ((conType != null && !long.TryParse(conType, out g)) || (matType != null && !long.TryParse(matType, out g)))
                throw new EsqException("Type guids must be integers");

            var row = new Row();
            if (Codes[code] != null)
            {
                string tokenCode = code == "con" && conType != null ? "con_" + conType : code;
                foreach (string col in _db.Columns(Codes[code]))
                    if (col != "guid" && !(code == "sta" && col == "password"))
                        row.Set(col, "<<" + tokenCode + "." + col + ">>");
            }
            string fieldType = code == "mat" ? matType : code == "ctd" ? conType : null;
            if (fieldType != null)
                foreach (string name in _db.Strings("select name from esq.custom_field where link_table = @p0 and record_type_guid = @p1 order by guid", code, fieldType))
                    row.Set(name, "<<" + code + "." + name + ">>");
            return new List<Row> { row };
        }

        /// <summary>Merges a template for a matter, form or contract and stores the result.</summary>
        public List<Row> Merge(string query)
        {
            Dictionary<string, string> o = Options(query);
            string template = Opt(o, "template_name");
            if (!Db.SafeFileName(template)) throw new EsqException("Bad template_name");
            string templatePath = Path.Combine(_data, "doc_templates", template);
            if (!File.Exists(templatePath)) throw new EsqException("Template not found: " + template);
            string linkTable = Opt(o, "link_table");
            long linkGuid = Guid(o, "link_guid"), staffGuid = Guid(o, "staff_guid");

            // code -> the record its tokens read (column or custom field name -> value)
            var data = new Dictionary<string, Dictionary<string, string>>();
            object matter = null;
            if (linkTable == "mat") matter = linkGuid;
            else if (linkTable == "frm")
            {
                Dictionary<string, string> form = Need(_db.One("select * from esq.form where guid = @p0", linkGuid), "form", linkGuid);
                data["frm"] = form;
                if (form["link_table"] == "mat") matter = form["link_guid"];
            }
            else if (linkTable == "crt")
            {
                Dictionary<string, string> contract = Need(_db.One("select * from esq.contract where guid = @p0", linkGuid), "contract", linkGuid);
                data["crt"] = contract;
                data["ctd"] = CustomValues("ctd", linkGuid);
                matter = contract["matter_guid"];
            }
            else throw new EsqException("Unknown link_table " + linkTable);

            Dictionary<string, string> staff = Need(_db.One("select * from esq.staff where guid = @p0", staffGuid), "staff", staffGuid);
            staff.Remove("password");
            data["sta"] = staff;
            data["org"] = _db.One("select * from esq.organization order by guid limit 1");
            if (matter != null)
            {
                Dictionary<string, string> m = Need(_db.One("select * from esq.matter where guid = @p0", matter), "matter", matter);
                foreach (KeyValuePair<string, string> cv in CustomValues("mat", matter))
                    if (!m.ContainsKey(cv.Key)) m[cv.Key] = cv.Value;
                data["mat"] = m;
                data["div"] = _db.One("select * from esq.division where guid = @p0", (object)m["division_guid"] ?? DBNull.Value);
                data["evt"] = _db.One("select * from esq.event where link_table = 'mat' and link_guid = @p0 order by start_dtg, guid limit 1", matter);
                string contact = Opt(o, "limit_to_contact_guid");
                data["con"] = contact != null
                    ? _db.One("select * from esq.contact where guid = @p0", contact)
                    : MatterContact(matter, Opt(o, "limit_to_record_type_guid"));
            }

            Func<string, string> resolve = name => Resolve(name.Trim(), data, matter);
            string text = File.ReadAllText(templatePath, Encoding.UTF8);
            string before;
            do
            {
                before = text;
                text = Block.Replace(text, b => Holds(b.Groups[1].Value, resolve) ? b.Groups[3].Value : "");
            } while (text != before);
            text = Token.Replace(text, t => resolve(t.Groups[1].Value) ?? "");

            string display = Clean(Path.GetFileNameWithoutExtension(template)) + ".docx";
            string fileName = null;
            while (fileName == null || File.Exists(Path.Combine(_data, "repository", fileName)))
                fileName = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "~" + display + "~" + Clean(template) + "~" + Clean(staff["profile_id"] ?? "") + "~.docx";
            File.WriteAllText(Path.Combine(_data, "repository", fileName), text, new UTF8Encoding(false));

            object recordType = Opt(o, "record_type_guid")
                ?? _db.Scalar("select record_type_guid from esq.doc_template where name = @p0 order by guid limit 1", template);
            long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
            _db.Exec("insert into esq.attachment (link_table, link_guid, file_name, file_index_name, description, staff_guid, private, dtg, record_type_guid, revision_attachment_guid, draft_copy) "
                + "values (@p0, @p1, @p2, @p3, @p3, @p4, 'N', @p5, @p6, NULL, NULL)",
                linkTable, linkGuid, fileName, display, staffGuid, now, recordType ?? DBNull.Value);
            var row = new Row();
            row.Set("file_name", fileName);
            return new List<Row> { row };
        }

        static Dictionary<string, string> Need(Dictionary<string, string> row, string what, object guid)
        {
            if (row == null) throw new EsqException("No " + what + " with guid " + guid);
            return row;
        }

        static string Clean(string s)
        {
            return s.Replace('~', '_').Replace('/', '_').Replace('\\', '_');
        }

        /// <summary>Custom field name -> value for one matter ("mat") or contract ("ctd").</summary>
        Dictionary<string, string> CustomValues(string linkTable, object guid)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Row r in _db.Read(_db.Command("select f.name, v.value from esq.custom_value v join esq.custom_field f on f.guid = v.custom_field_guid "
                + "where f.link_table = @p0 and v.link_guid = @p1 order by v.guid", linkTable, guid), -1, ""))
            {
                string name = null, value = null;
                foreach (KeyValuePair<string, string> f in r) { if (f.Key == "name") name = f.Value; else value = f.Value; }
                if (name != null) values[name] = value;
            }
            return values;
        }

        /// <summary>The matter's first contact, or its first of one party type.</summary>
        Dictionary<string, string> MatterContact(object matter, string partyType)
        {
            return _db.One("select c.* from esq.contact_list l join esq.contact c on c.guid = l.contact_guid "
                + "where l.link_table = 'mat' and l.link_guid = @p0 and (@p1 is null or l.record_type_guid = @p1) order by l.guid limit 1",
                matter, (object)partyType ?? DBNull.Value);
        }

        /// <summary>A token's value, or null (unknown token or NULL value).</summary>
        string Resolve(string name, Dictionary<string, Dictionary<string, string>> data, object matter)
        {
            switch (name.ToLowerInvariant())
            {
                case "date": return DateTime.Now.ToShortDateString();
                case "time": return DateTime.Now.ToShortTimeString();
                case "datetime": return DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
                case "pagebreak": case "pagebreaknotlast": return "\f";
                case "columnbreak": case "columnbreaknotlast": return "\n";
                case "username": return (Field(data["sta"], "first_name") + " " + Field(data["sta"], "last_name")).Trim();
            }
            if (UserTokens.ContainsKey(name)) return Field(data["sta"], UserTokens[name]);
            int dot = name.IndexOf('.');
            if (dot < 0) return null;
            string code = name.Substring(0, dot).ToLowerInvariant(), column = name.Substring(dot + 1);
            long partyType;
            if (code.StartsWith("con_") && long.TryParse(code.Substring(4), out partyType) && matter != null)
            {
                if (!data.ContainsKey(code)) data[code] = MatterContact(matter, partyType.ToString());
            }
            Dictionary<string, string> record;
            return data.TryGetValue(code, out record) ? Field(record, column) : null;
        }

        static string Field(Dictionary<string, string> record, string column)
        {
            string v;
            return record != null && record.TryGetValue(column, out v) ? v : null;
        }

        /// <summary>"mat.name=Smith": numbers compare as numbers, other text ignoring case.</summary>
        static bool Holds(string condition, Func<string, string> resolve)
        {
            Match m = Condition.Match(condition);
            if (!m.Success) return false;
            string left = resolve(m.Groups[1].Value) ?? "", right = m.Groups[3].Value.Trim('"', '\'');
            double a, b;
            int cmp = double.TryParse(left, NumberStyles.Float, CultureInfo.InvariantCulture, out a)
                && double.TryParse(right, NumberStyles.Float, CultureInfo.InvariantCulture, out b)
                ? a.CompareTo(b) : string.Compare(left, right, StringComparison.OrdinalIgnoreCase);
            switch (m.Groups[2].Value)
            {
                case ">": return cmp > 0;
                case ">=": return cmp >= 0;
                case "<=": return cmp <= 0;
                case "<": return cmp < 0;
                case "!=": return cmp != 0;
                default: return cmp == 0;
            }
        }
    }
}
