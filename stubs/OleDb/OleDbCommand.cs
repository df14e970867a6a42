// Stand-in for the Jet/ACE OLE DB provider (System.Data.OleDb), which cannot be had on Linux:
// commands run on the stand-in database file (SQLite with Jet type names, see the README
// section "The stand-in database") through Microsoft.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>A SQL command on an open OleDbConnection; can be used again after Dispose.</summary>
    public sealed class OleDbCommand : IDisposable
    {
        public OleDbCommand() { }

        public OleDbConnection Connection { get; set; }

        public CommandType CommandType { get; set; } = CommandType.Text;

        public string CommandText { get; set; }

        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public int ExecuteNonQuery()
        {
            using (SqliteCommand c = ToSqlite()) return c.ExecuteNonQuery();
        }

        /// <summary>The first column of the first row; null when there is no row.</summary>
        public object ExecuteScalar()
        {
            using (SqliteCommand c = ToSqlite()) return c.ExecuteScalar();
        }

        public void Dispose() { }

        // Jet's make-table form SELECT … INTO t FROM … becomes CREATE TABLE t AS SELECT … FROM ….
        static readonly Regex MakeTable = new Regex(
            @"^\s*SELECT\s+(.*?)\s+INTO\s+(\[[^\]]*\]|""[^""]*""|[^\s\[""]+)\s+(FROM\W.*)$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        internal SqliteCommand ToSqlite()
        {
            if (Connection == null || Connection.Inner == null)
                throw new InvalidOperationException("The command needs an open Connection.");
            SqliteCommand c = Connection.Inner.CreateCommand();
            string sql = MakeTable.Replace(CommandText ?? "", "CREATE TABLE $2 AS SELECT $1 $3");
            c.CommandText = Parameters.Count > 0 ? BindPositionally(sql, c) : sql;
            return c;
        }

        /// <summary>As Jet does, binds the parameters by position to the markers (? or @name)
        /// outside quotes and brackets, whatever the parameters are named.</summary>
        string BindPositionally(string sql, SqliteCommand c)
        {
            var sb = new StringBuilder();
            char close = '\0';
            int n = 0;
            for (int i = 0; i < sql.Length; i++)
            {
                char ch = sql[i];
                if (close != '\0')
                {
                    if (ch == close) close = '\0';
                }
                else if (ch == '\'' || ch == '"' || ch == '`') close = ch;
                else if (ch == '[') close = ']';
                else if (ch == '?' || ch == '@')
                {
                    if (n >= Parameters.Count) throw new InvalidOperationException("No value given for one or more required parameters.");
                    if (ch == '@')
                        while (i + 1 < sql.Length && (char.IsLetterOrDigit(sql[i + 1]) || sql[i + 1] == '_')) i++;
                    string name = "@p" + n;
                    c.Parameters.AddWithValue(name, Parameters[n].Value ?? DBNull.Value);
                    sb.Append(name);
                    n++;
                    continue;
                }
                sb.Append(ch);
            }
            return sb.ToString();
        }
    }

    public sealed class OleDbParameter
    {
        public OleDbParameter() { }

        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }

    public sealed class OleDbParameterCollection
    {
        readonly List<OleDbParameter> items = new List<OleDbParameter>();

        public int Count { get { return items.Count; } }

        public OleDbParameter this[int index] { get { return items[index]; } }

        public OleDbParameter Add(OleDbParameter value)
        {
            items.Add(value);
            return value;
        }
    }

    public sealed class OleDbDataAdapter
    {
        public OleDbDataAdapter() { }

        public OleDbCommand SelectCommand { get; set; }

        /// <summary>Adds the result as a table named "Table", as ADO.NET does; returns the row count.</summary>
        public int Fill(DataSet dataSet)
        {
            var t = new DataTable("Table");
            using (SqliteCommand c = SelectCommand.ToSqlite())
            using (SqliteDataReader r = c.ExecuteReader())
            {
                for (int i = 0; i < r.FieldCount; i++)
                {
                    string name = r.GetName(i), column = name;
                    for (int k = 1; t.Columns.Contains(column); k++) column = name + k;
                    t.Columns.Add(column, typeof(object));
                }
                while (r.Read())
                {
                    var values = new object[r.FieldCount];
                    r.GetValues(values);
                    t.Rows.Add(values);
                }
            }
            dataSet.Tables.Add(t);
            return t.Rows.Count;
        }
    }

    /// <summary>The schema rowsets GetOleDbSchemaTable serves (OLE DB's DBSCHEMA_* identifiers).</summary>
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Columns = new Guid("c8b52214-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Indexes = new Guid("c8b5221e-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Foreign_Keys = new Guid("c8b522c4-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Primary_Keys = new Guid("c8b522c5-5cf3-11ce-ade5-00aa0044773d");
    }
}
