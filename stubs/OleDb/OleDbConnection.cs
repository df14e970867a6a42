// Stand-in for the Jet/ACE OLE DB provider (System.Data.OleDb), which cannot be had on Linux:
// it reads the stand-in database file (SQLite with Jet type names plus the MSysAccessObjects
// table, see the README section "The stand-in database") through Microsoft.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>A connection to the stand-in database file; can be opened again after Close or Dispose.</summary>
    public sealed class OleDbConnection : IDisposable
    {
        internal SqliteConnection Inner;

        public OleDbConnection() { }

        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        /// <summary><c>Provider=…;Data Source=path</c>; only the path is used.</summary>
        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return Inner == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        /// <summary>Opens the file named by Data Source; a missing file fails, as with Jet (never created).</summary>
        public void Open()
        {
            if (Inner != null) throw new InvalidOperationException("The connection is already open.");
            Match m = Regex.Match(ConnectionString ?? "", @"Data Source\s*=\s*([^;]*)", RegexOptions.IgnoreCase);
            var builder = new SqliteConnectionStringBuilder
            {
                DataSource = m.Groups[1].Value.Trim(),
                Mode = SqliteOpenMode.ReadWrite,
                Pooling = false
            };
            var c = new SqliteConnection(builder.ToString());
            try { c.Open(); }
            catch { c.Dispose(); throw; }
            Inner = c;
        }

        public void Close()
        {
            if (Inner != null) { Inner.Dispose(); Inner = null; }
        }

        public void Dispose() { Close(); }

        // ---- schema collections ----

        public DataTable GetSchema(string collectionName) { return GetSchema(collectionName, null); }

        /// <summary>Tables {cat, schema, name, type}, Views {cat, schema, name}, Procedures {cat, schema, name, type}.</summary>
        public DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            // Only the Tables, Views and Procedures collections are served, and each row holds
            // just the columns built below. The real OleDbConnection also answers
            // MetaDataCollections, Columns, Indexes and other collections, and its Tables rows add
            // columns such as TABLE_GUID, DESCRIPTION and DATE_CREATED.
            switch ((collectionName ?? "").ToLowerInvariant())
            {
                case "tables": return Filter(Tables(), restrictionValues, null, null, "TABLE_NAME", "TABLE_TYPE");
                case "views": return Filter(Views(), restrictionValues, null, null, "TABLE_NAME");
                case "procedures": return Filter(Procedures(), restrictionValues, null, null, "PROCEDURE_NAME");
                default: throw new ArgumentException("The requested collection (" + collectionName + ") is not defined.");
            }
        }

        /// <summary>Primary_Keys {cat, schema, table}, Indexes {cat, schema, index, type, table},
        /// Columns {cat, schema, table, column}, Foreign_Keys {pk cat, pk schema, pk table, fk cat, fk schema, fk table}.</summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            // Only these four OleDbSchemaGuid values are answered, each with a handful of columns.
            // The real provider serves many more schema rowsets and returns fuller rows, such as
            // Columns rows with IS_NULLABLE and COLUMN_DEFAULT.
            if (schema == OleDbSchemaGuid.Primary_Keys) return Filter(PrimaryKeys(), restrictions, null, null, "TABLE_NAME");
            if (schema == OleDbSchemaGuid.Indexes) return Filter(Indexes(), restrictions, null, null, "INDEX_NAME", null, "TABLE_NAME");
            if (schema == OleDbSchemaGuid.Columns) return Filter(Columns(), restrictions, null, null, "TABLE_NAME", "COLUMN_NAME");
            if (schema == OleDbSchemaGuid.Foreign_Keys) return Filter(ForeignKeys(), restrictions, null, null, "PK_TABLE_NAME", null, null, "FK_TABLE_NAME");
            throw new ArgumentException("The schema " + schema + " is not supported.");
        }

        DataTable Tables()
        {
            var links = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (HasMetadata())
                foreach (object[] r in Rows("SELECT ObjectName FROM MSysAccessObjects WHERE ObjectType = 'Table' AND IFNULL(ItemType, '') = '' AND Property = 'Connect'"))
                    links.Add(r[0].ToString());
            DataTable t = NewTable("TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE");
            foreach (object[] r in Rows("SELECT name, type FROM sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite!_%' ESCAPE '!'"))
            {
                string name = r[0].ToString();
                string type = r[1].ToString() == "view" ? "VIEW"
                    : name.StartsWith("MSys", StringComparison.OrdinalIgnoreCase) ? "SYSTEM TABLE"
                    : links.Contains(name) ? "LINK" : "TABLE";
                t.Rows.Add(null, null, name, type);
            }
            return t;
        }

        static readonly Regex ViewSql = new Regex(
            @"^\s*CREATE\s+(?:TEMP\w*\s+)?VIEW\s+(?:IF\s+NOT\s+EXISTS\s+)?(?:\[[^\]]*\]|""[^""]*""|`[^`]*`|[^\s(]+)\s*(?:\([^)]*\))?\s*AS\s(.*)$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        DataTable Views()
        {
            DataTable t = NewTable("TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "VIEW_DEFINITION");
            foreach (object[] r in Rows("SELECT name, sql FROM sqlite_master WHERE type = 'view'"))
                t.Rows.Add(null, null, r[0], ViewSql.Match(r[1].ToString()).Groups[1].Value.Trim());
            return t;
        }

        DataTable Procedures()
        {
            DataTable t = NewTable("PROCEDURE_CATALOG", "PROCEDURE_SCHEMA", "PROCEDURE_NAME", "PROCEDURE_TYPE", "PROCEDURE_DEFINITION");
            t.Columns["PROCEDURE_TYPE"].DataType = typeof(short);
            if (!HasMetadata()) return t;
            foreach (object[] r in Rows("SELECT ObjectName, Value FROM MSysAccessObjects WHERE ObjectType = 'Query' AND IFNULL(ItemType, '') = '' AND Property = 'SQL'"))
            {
                string sql = r[1].ToString();
                t.Rows.Add(null, null, r[0], IsSelect(sql) ? (short)3 : (short)2, sql);
            }
            return t;
        }

        /// <summary>A row-returning query (select, parameter select, union, crosstab), not make-table.</summary>
        static bool IsSelect(string sql)
        {
            string s = Regex.Replace(sql, @"^\s*PARAMETERS\s[^;]*;", "", RegexOptions.IgnoreCase).TrimStart(' ', '\t', '\r', '\n', '(');
            return (s.StartsWith("SELECT", StringComparison.OrdinalIgnoreCase) || s.StartsWith("TRANSFORM", StringComparison.OrdinalIgnoreCase))
                && !Regex.IsMatch(s, @"\bINTO\b", RegexOptions.IgnoreCase);
        }

        DataTable PrimaryKeys()
        {
            DataTable t = NewTable("TABLE_NAME", "COLUMN_NAME", "PK_NAME", "ORDINAL");
            t.Columns["ORDINAL"].DataType = typeof(int);
            foreach (string table in TableNames())
            {
                List<string> keys = KeyColumns(table);
                for (int i = 0; i < keys.Count; i++) t.Rows.Add(table, keys[i], "PrimaryKey", i + 1);
            }
            return t;
        }

        /// <summary>The primary key is named PrimaryKey; an inline/table UNIQUE constraint's
        /// autoindex is named after its first column, as Access names a field's own index.</summary>
        DataTable Indexes()
        {
            DataTable t = NewTable("TABLE_NAME", "INDEX_NAME", "PRIMARY_KEY", "UNIQUE", "COLUMN_NAME", "ORDINAL_POSITION");
            t.Columns["PRIMARY_KEY"].DataType = typeof(bool);
            t.Columns["UNIQUE"].DataType = typeof(bool);
            t.Columns["ORDINAL_POSITION"].DataType = typeof(int);
            foreach (string table in TableNames())
            {
                List<string> keys = KeyColumns(table);
                for (int i = 0; i < keys.Count; i++) t.Rows.Add(table, "PrimaryKey", true, true, keys[i], i + 1);
                foreach (object[] ix in Rows("SELECT name, \"unique\", origin FROM pragma_index_list($a)", table))
                {
                    if (ix[2].ToString() == "pk") continue;
                    List<object[]> cols = Rows("SELECT name FROM pragma_index_info($a) ORDER BY seqno", ix[0].ToString());
                    string name = ix[2].ToString() == "u" && cols.Count > 0 ? cols[0][0].ToString() : ix[0].ToString();
                    for (int i = 0; i < cols.Count; i++)
                        t.Rows.Add(table, name, false, Convert.ToInt64(ix[1]) != 0, cols[i][0], i + 1);
                }
            }
            return t;
        }

        DataTable Columns()
        {
            DataTable t = NewTable("TABLE_NAME", "COLUMN_NAME", "ORDINAL_POSITION", "DATA_TYPE", "CHARACTER_MAXIMUM_LENGTH", "NUMERIC_PRECISION");
            foreach (string c in new[] { "ORDINAL_POSITION", "DATA_TYPE", "CHARACTER_MAXIMUM_LENGTH", "NUMERIC_PRECISION" })
                t.Columns[c].DataType = typeof(int);
            foreach (string table in TableNames())
                foreach (object[] r in Rows("SELECT cid, name, type FROM pragma_table_info($a) ORDER BY cid", table))
                {
                    object length, precision;
                    int type = JetType(r[2].ToString(), out length, out precision);
                    t.Rows.Add(table, r[1], Convert.ToInt32(r[0]) + 1, type, length, precision);
                }
            return t;
        }

        /// <summary>OLE DB DATA_TYPE of a Jet type name, with its length (text) or precision (numbers).</summary>
        static int JetType(string declared, out object length, out object precision)
        {
            Match m = Regex.Match(declared, @"^\s*(\w+)\s*(?:\(\s*(\d+))?");
            object n = m.Groups[2].Success ? (object)int.Parse(m.Groups[2].Value) : null;
            length = DBNull.Value;
            precision = DBNull.Value;
            switch (m.Groups[1].Value.ToUpperInvariant())
            {
                case "TEXT": case "VARCHAR": length = n ?? 255; return 130;
                case "MEMO": case "LONGTEXT": length = 0; return 130;
                case "BYTE": precision = 3; return 17;
                case "SHORT": case "SMALLINT": precision = 5; return 2;
                case "LONG": case "INTEGER": case "INT": case "COUNTER": case "AUTOINCREMENT": precision = 10; return 3;
                case "SINGLE": case "REAL": precision = 7; return 4;
                case "DOUBLE": case "FLOAT": precision = 15; return 5;
                case "CURRENCY": case "MONEY": precision = 19; return 6;
                case "DATETIME": case "DATE": return 7;
                case "BIT": case "YESNO": return 11;
                case "OLEOBJECT": case "LONGBINARY": return 128;
                case "DECIMAL": case "NUMERIC": precision = n ?? 18; return 131;
                default: return 130;
            }
        }

        /// <summary>One row per foreign-key column; FK_NAME is primary table + foreign table, as Access names a relation.</summary>
        DataTable ForeignKeys()
        {
            DataTable t = NewTable("PK_TABLE_NAME", "PK_COLUMN_NAME", "FK_TABLE_NAME", "FK_COLUMN_NAME", "PK_NAME", "FK_NAME");
            foreach (string table in TableNames())
                foreach (object[] r in Rows("SELECT \"table\", \"from\", \"to\", seq FROM pragma_foreign_key_list($a) ORDER BY id, seq", table))
                {
                    string pkTable = r[0].ToString();
                    object pkColumn = r[2];
                    if (pkColumn is DBNull)
                    {
                        List<string> keys = KeyColumns(pkTable);
                        int seq = Convert.ToInt32(r[3]);
                        if (seq < keys.Count) pkColumn = keys[seq];
                    }
                    t.Rows.Add(pkTable, pkColumn, table, r[1], "PrimaryKey", pkTable + table);
                }
            return t;
        }

        // ---- helpers ----

        List<string> TableNames()
        {
            var names = new List<string>();
            foreach (object[] r in Rows("SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite!_%' ESCAPE '!'"))
                names.Add(r[0].ToString());
            return names;
        }

        List<string> KeyColumns(string table)
        {
            var keys = new List<string>();
            foreach (object[] r in Rows("SELECT name FROM pragma_table_info($a) WHERE pk > 0 ORDER BY pk", table))
                keys.Add(r[0].ToString());
            return keys;
        }

        bool HasMetadata()
        {
            return Rows("SELECT 1 FROM sqlite_master WHERE type = 'table' AND name = 'MSysAccessObjects'").Count > 0;
        }

        List<object[]> Rows(string sql, string arg = null)
        {
            if (Inner == null) throw new InvalidOperationException("The connection is closed.");
            var rows = new List<object[]>();
            using (SqliteCommand c = Inner.CreateCommand())
            {
                c.CommandText = sql;
                if (arg != null) c.Parameters.AddWithValue("$a", arg);
                using (SqliteDataReader r = c.ExecuteReader())
                    while (r.Read())
                    {
                        var values = new object[r.FieldCount];
                        r.GetValues(values);
                        rows.Add(values);
                    }
            }
            return rows;
        }

        static DataTable NewTable(params string[] columns)
        {
            var t = new DataTable();
            foreach (string c in columns) t.Columns.Add(c, typeof(string));
            return t;
        }

        /// <summary>Keeps the rows whose column equals the restriction at the same position, ignoring case;
        /// a null restriction, or a position with no column, leaves it free.</summary>
        static DataTable Filter(DataTable t, object[] restrictions, params string[] columns)
        {
            for (int i = 0; restrictions != null && i < restrictions.Length && i < columns.Length; i++)
            {
                if (columns[i] == null || restrictions[i] == null || restrictions[i] is DBNull) continue;
                string wanted = restrictions[i].ToString();
                foreach (DataRow row in t.Select())
                    if (!string.Equals(row[columns[i]].ToString(), wanted, StringComparison.OrdinalIgnoreCase)) t.Rows.Remove(row);
            }
            return t;
        }
    }
}
