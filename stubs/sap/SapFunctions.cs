// Stand-in for the SAP GUI RFC control "SAP.Functions.Unicode" and the SAP system behind it, which
// can't be had here. It has only the members that RENSANEX.Database's SAP classes reach by late
// binding. RFC_READ_TABLE serves tab-separated files from the folder named by the environment
// variable SAP_STANDIN_TABLES (<TABLE>.txt, first line the field names); RFC_FUNCTION_SEARCH lists
// the function modules it knows; any other function hands its input tables back and copies its
// exports to its imports. Indexes are 1-based, as in the control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace SAP.Functions.StandIn
{
    [ComVisible(true)]
    [ProgId("SAP.Functions.Unicode")]
    public class Functions
    {
        static readonly Dictionary<string, string[][]> KnownTables = new Dictionary<string, string[][]>
        {
            { "RFC_READ_TABLE", new[] { new[] { "OPTIONS", "TEXT" }, new[] { "FIELDS", "FIELDNAME", "OFFSET", "LENGTH", "TYPE", "FIELDTEXT" }, new[] { "DATA", "WA" } } },
            { "RFC_FUNCTION_SEARCH", new[] { new[] { "FUNCTIONS", "FUNCNAME", "GROUPNAME", "APPL", "HOST", "STEXT" } } },
        };

        public Connection Connection { get; } = new Connection();

        /// <summary>
        /// The function module, or null before a logon.
        /// </summary>
        public Function Add(string name)
        {
            if (Connection.IsConnected != 1) return null;
            string[][] tables;
            KnownTables.TryGetValue(name, out tables);
            return new Function(name, tables);
        }

        internal static IEnumerable<string> KnownFunctions { get { return KnownTables.Keys; } }
    }

    public class Connection
    {
        public string ApplicationName { get; set; } = "";
        public string ApplicationServer { get; set; } = "";
        public string Client { get; set; } = "";
        public string User { get; set; } = "";
        public string Password { get; set; } = "";
        public string System { get; set; } = "";
        public int SystemNumber { get; set; }
        public string Language { get; set; } = "";
        public string MessageServer { get; set; } = "";
        public string GroupName { get; set; } = "";

        /// <summary>
        /// 1 while logged on.
        /// </summary>
        public int IsConnected { get; private set; }

        public bool Logon(int hwnd, bool silent)
        {
            // Logon here only checks that User and Password are non-empty, ignores hwnd and
            // silent, and contacts no system; the SAP control logs on to the server named by the
            // connection fields and fails on wrong credentials.
            IsConnected = string.IsNullOrEmpty(User) || string.IsNullOrEmpty(Password) ? 0 : 1;
            return IsConnected == 1;
        }

        public void Logoff()
        {
            IsConnected = 0;
        }
    }

    public class Function
    {
        readonly string name;

        internal Function(string name, string[][] tables)
        {
            this.name = name;
            Tables = new Tables(tables == null);
            if (tables != null)
                foreach (string[] t in tables) Tables.Create(t[0], t.Skip(1));
        }

        public Tables Tables { get; }
        public Parameters Exports { get; } = new Parameters();
        public Parameters Imports { get; } = new Parameters();

        public bool Call()
        {
            switch (name)
            {
                case "RFC_READ_TABLE": return ReadTable();
                case "RFC_FUNCTION_SEARCH":
                    Regex pattern = Like(Convert.ToString(Exports["FUNCNAME"]));
                    foreach (string f in Functions.KnownFunctions.Where(f => pattern.IsMatch(f)))
                        Tables.Item("FUNCTIONS").AddRow("FUNCNAME", f, "GROUPNAME", "SDTX", "STEXT", f);
                    return true;
                default:
                    // Any other function runs no logic of its own: each export is copied to an
                    // import of the same name and the tables keep what the caller put in them,
                    // unlike a real function module.
                    foreach (Parameter p in Exports) Imports[p.Name] = p.Value;
                    return true;
            }
        }

        static Regex Like(string pattern)
        {
            if (string.IsNullOrEmpty(pattern)) pattern = "*";
            return new Regex("^" + Regex.Escape(pattern).Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase);
        }

        bool ReadTable()
        {
            string folder = Environment.GetEnvironmentVariable("SAP_STANDIN_TABLES") ?? "";
            string file = Path.Combine(folder, Convert.ToString(Exports["QUERY_TABLE"]) + ".txt");
            if (!File.Exists(file)) return false;
            string[] lines = File.ReadAllLines(file);
            string[] header = lines[0].Split('\t');

            Table fields = Tables.Item("FIELDS");
            List<int> selected = new List<int>();
            foreach (Row r in fields.Rows) selected.Add(Array.IndexOf(header, Convert.ToString(r.Value("FIELDNAME"))));
            if (selected.Count == 0)
            {
                selected.AddRange(Enumerable.Range(0, header.Length));
                // With no FIELDS rows given, every header column is listed with OFFSET and LENGTH
                // "000000", whereas RFC_READ_TABLE fills in each field's real offset and length.
                foreach (int i in selected) fields.AddRow("FIELDNAME", header[i], "OFFSET", "000000", "LENGTH", "000000", "TYPE", "C", "FIELDTEXT", header[i]);
            }

            // OPTIONS: FIELD = 'value' parts joined by AND.
            string where = string.Join(" ", Tables.Item("OPTIONS").Rows.Cast<Row>().Select(r => Convert.ToString(r.Value("TEXT"))));
            // Only FIELD = 'value' comparisons are picked out of OPTIONS, and every one of them
            // must hold; OR, NOT and other operators in the text are ignored, unlike
            // RFC_READ_TABLE, which takes a full ABAP WHERE clause.
            var conditions = Regex.Matches(where, @"(\w+)\s*=\s*'([^']*)'").Cast<Match>()
                .Select(m => new { Index = Array.IndexOf(header, m.Groups[1].Value), Value = m.Groups[2].Value }).ToList();

            string delimiter = Convert.ToString(Exports["DELIMITER"]);
            long skip = Convert.ToInt64(Exports["ROWSKIPS"] ?? 0);
            int count = Convert.ToInt32(Exports["ROWCOUNT"] ?? 0);
            IEnumerable<string[]> rows = lines.Skip(1).Where(l => l.Length > 0).Select(l => l.Split('\t'))
                .Where(v => conditions.All(c => c.Index >= 0 && c.Index < v.Length && v[c.Index] == c.Value))
                .Skip((int)skip);
            if (count > 0) rows = rows.Take(count);
            Table data = Tables.Item("DATA");
            foreach (string[] v in rows)
                data.AddRow("WA", string.Join(delimiter, selected.Select(i => i >= 0 && i < v.Length ? v[i] : "")));
            return true;
        }
    }

    public class Tables : IEnumerable
    {
        readonly List<Table> tables = new List<Table>();
        readonly bool createOnDemand;

        internal Tables(bool createOnDemand)
        {
            this.createOnDemand = createOnDemand;
        }

        internal Table Create(string name, IEnumerable<string> columns)
        {
            Table t = new Table(name, columns);
            tables.Add(t);
            return t;
        }

        public int Count { get { return tables.Count; } }

        /// <summary>
        /// By name or 1-based index; an unknown name gives null, but a function the stand-in does
        /// not know takes any table it is handed.
        /// </summary>
        public Table Item(object key)
        {
            if (key is int) return tables[(int)key - 1];
            Table t = tables.FirstOrDefault(x => x.Name == Convert.ToString(key));
            if (t == null && createOnDemand) t = Create(Convert.ToString(key), new string[0]);
            return t;
        }

        public IEnumerator GetEnumerator() { return tables.ToList().GetEnumerator(); }
    }

    public class Table
    {
        internal Table(string name, IEnumerable<string> columns)
        {
            Name = name;
            Rows = new TableRows(Columns);
            foreach (string c in columns) Columns.Add().Name = c;
        }

        public string Name { get; }
        public TableRows Rows { get; }
        public TableColumns Columns { get; } = new TableColumns();
        public int RowCount { get { return Rows.Count; } }

        public void FreeTable() { Rows.Clear(); }

        public object Value(int row, object column) { return Rows.Item(row).Value(column); }

        public void Value(int row, object column, object value)
        {
            if (!(column is int) && Columns.Item(column) == null) Columns.Add().Name = Convert.ToString(column);
            Rows.Item(row).Set(Columns.IndexOf(column), value);
        }

        internal void AddRow(params string[] namesAndValues)
        {
            Rows.Add();
            for (int i = 0; i < namesAndValues.Length; i += 2) Value(RowCount, namesAndValues[i], namesAndValues[i + 1]);
        }
    }

    public class TableRows : IEnumerable
    {
        readonly List<Row> rows = new List<Row>();
        internal readonly TableColumns Columns;
        internal TableRows(TableColumns columns) { Columns = columns; }
        public int Count { get { return rows.Count; } }
        public Row Add() { Row r = new Row(this); rows.Add(r); return r; }
        public Row Item(int index) { return rows[index - 1]; }
        internal void Clear() { rows.Clear(); }
        public IEnumerator GetEnumerator() { return rows.ToList().GetEnumerator(); }
    }

    public class Row
    {
        readonly Dictionary<int, object> values = new Dictionary<int, object>();
        readonly TableRows owner;
        internal Row(TableRows owner) { this.owner = owner; }

        /// <summary>
        /// By column name or 1-based index; an unset field reads as "".
        /// </summary>
        public object Value(object column)
        {
            object v;
            return values.TryGetValue(owner.Columns.IndexOf(column), out v) ? v : "";
        }

        internal void Set(int index, object value) { values[index] = value; }
    }

    public class TableColumns : IEnumerable
    {
        readonly List<Column> columns = new List<Column>();
        public int Count { get { return columns.Count; } }
        public Column Add() { Column c = new Column(); columns.Add(c); return c; }

        public Column Item(object key)
        {
            int i = IndexOf(key);
            return i >= 1 && i <= columns.Count ? columns[i - 1] : null;
        }

        internal int IndexOf(object key)
        {
            if (key is int) return (int)key;
            return columns.FindIndex(c => c.Name == Convert.ToString(key)) + 1;
        }

        public IEnumerator GetEnumerator() { return columns.ToList().GetEnumerator(); }
    }

    public class Column
    {
        public string Name { get; set; } = "";
    }

    /// <summary>
    /// Exports and Imports: Exports(name) = value sets one, Item(name or 1-based index) reads one.
    /// </summary>
    public class Parameters : IEnumerable
    {
        readonly List<Parameter> items = new List<Parameter>();

        [IndexerName("Data")]
        public object this[object name]
        {
            get { Parameter p = Item(name); return p == null ? null : p.Value; }
            set
            {
                Parameter p = Item(name);
                if (p == null) items.Add(p = new Parameter { Name = Convert.ToString(name) });
                p.Value = value;
            }
        }

        public int Count { get { return items.Count; } }

        public Parameter Item(object key)
        {
            if (key is int) return items[(int)key - 1];
            return items.FirstOrDefault(p => p.Name == Convert.ToString(key));
        }

        public IEnumerator GetEnumerator() { return items.ToList().GetEnumerator(); }
    }

    public class Parameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
