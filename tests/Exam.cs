// Test helper: makes a stand-in database in a folder of its own and grades an answer key through
// AccessPing.ping(), as the exam system does.
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using MileBex;

namespace MileBex.Tests
{
    internal static class Exam
    {
        /// <summary>A new folder holding exam.mdb, made by the given SQL (null: an empty folder).</summary>
        public static string Folder(string sql)
        {
            string dir = Path.Combine(Path.GetTempPath(), "milebex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            if (sql != null)
            {
                using (SqliteConnection conn = new SqliteConnection("Data Source=" + Path.Combine(dir, "exam.mdb") + ";Pooling=False"))
                {
                    conn.Open();
                    using (SqliteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sql;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            return dir;
        }

        /// <summary>The metadata table with the given rows, each "type|object|itemtype|item|property|value".</summary>
        public static string Meta(params string[] rows)
        {
            string sql = "CREATE TABLE MSysAccessObjects (ObjectType TEXT, ObjectName TEXT, ItemType TEXT, ItemName TEXT, Property TEXT, Value TEXT);\n";
            foreach (string row in rows)
            {
                string[] f = row.Split('|');
                sql += "INSERT INTO MSysAccessObjects VALUES ('" + string.Join("','", Array.ConvertAll(f, v => v.Replace("'", "''"))) + "');\n";
            }
            return sql;
        }

        /// <summary>Grades the key (lines joined with CRLF, as keys are written) against the folder.</summary>
        public static float Score(string dir, string key, float total = 10)
        {
            return Ping(dir, key, total).ping();
        }

        public static AccessPing Ping(string dir, string key, float total = 10)
        {
            AccessPing ping = new AccessPing();
            ping.TestPath = dir;
            ping.AnsCont = key.Replace("\r\n", "\n").Replace("\n", "\r\n");
            ping.GetTotalScore = total;
            return ping;
        }

        /// <summary>Everything the engine logged so far (notes and errors).</summary>
        public static string Log()
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            string text = "";
            if (Directory.Exists(dir))
            {
                foreach (string f in Directory.GetFiles(dir))
                {
                    using (FileStream fs = new FileStream(f, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        text += sr.ReadToEnd();
                    }
                }
            }
            return text;
        }
    }
}
