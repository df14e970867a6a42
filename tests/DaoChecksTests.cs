// The checks that reach the database through Access automation (DAO: TableDefs, Fields, Properties,
// QueryDefs, Relations, GetOption), alone or beside OLE DB and ODBC, each on a stand-in database the
// test makes.
using System.IO;
using Microsoft.Data.Sqlite;
using Xunit;

namespace MileBex.Tests
{
    /// <summary>
    /// Each fact scores one key against Good() and Wrong(), as the form tests do. Here much of what
    /// is checked comes from the tables themselves: declared types and sizes, the PRIMARY KEY, NOT
    /// NULL, DEFAULT and REFERENCES clauses, and the rows. The Meta rows supply properties, saved
    /// queries, relations and options.
    /// </summary>
    public class DaoChecksTests
    {
        /// <summary>
        /// 成绩 references 学生 with both cascades. 档案's primary key also references 学生, which gives
        /// the one-to-one relation used in CheckRelationAccReadsUniqueAndJoinType. 外部学生 becomes a
        /// link through its Connect row. The view 优秀 keeps 分数&gt;=90 sorted by 分数 DESC, then 学号.
        /// </summary>
        private const string Schema =
            "CREATE TABLE 学生 (学号 TEXT(10) PRIMARY KEY, 姓名 TEXT(20) NOT NULL, 性别 TEXT(1) DEFAULT '男', 年龄 BYTE, " +
            "入学日期 DATETIME DEFAULT '2020-09-01', 党员 BIT, 奖学金 CURRENCY);\n" +
            "CREATE TABLE 成绩 (学号 TEXT(10) REFERENCES 学生(学号) ON UPDATE CASCADE ON DELETE CASCADE, 课程 TEXT(20), 分数 DOUBLE);\n" +
            "CREATE TABLE 外部学生 (学号 TEXT(10), 姓名 TEXT(20));\n" +
            "CREATE TABLE 档案 (学号 TEXT(10) PRIMARY KEY REFERENCES 学生(学号), 住址 TEXT(50));\n" +
            "INSERT INTO 学生 VALUES ('001', '张三', '男', 18, '2020-09-01', 1, 500), ('002', '李四', '女', 19, '2020-09-02', 0, NULL);\n" +
            "INSERT INTO 成绩 VALUES ('001', '数学', 95), ('002', '数学', 80), ('002', '语文', 92);\n" +
            "CREATE VIEW 优秀 AS SELECT 学号, 分数 FROM 成绩 WHERE 分数>=90 ORDER BY 分数 DESC, 学号;\n";

        /// <summary>
        /// This is built once and shared by every Good() call. 按姓名查's Field row for 备注 names a
        /// column its SQL lacks, and 生成优秀 writes 学号, 课程 and 分数 into 优秀名单, the table the
        /// QueryNewTable facts read.
        /// </summary>
        private static readonly string Meta = Exam.Meta(
            "Table|学生|||Description|学生基本信息",
            "Table|学生|||FrozenColumns|2",
            "Table|学生|Field|学号|InputMask|000000",
            "Table|学生|Field|学号|ColumnOrder|1",
            "Table|学生|Field|姓名|Caption|学生姓名",
            "Table|学生|Field|性别|DisplayControl|111",
            "Table|学生|Field|性别|RowSourceType|Value List",
            "Table|学生|Field|性别|RowSource|\"男\";\"女\"",
            "Table|学生|Field|年龄|ColumnHidden|True",
            "Table|学生|Field|年龄|ColumnOrder|5",
            "Table|学生|Field|年龄|ValidationRule|>=15 And <=30",
            "Table|学生|Field|年龄|ValidationText|年龄应在15到30之间",
            "Table|学生|Field|入学日期|Format|Long Date",
            "Table|学生|Field|奖学金|Format|Fixed",
            "Table|学生|Field|奖学金|DecimalPlaces|2",
            "Table|成绩|||ValidationRule|[分数]>=0 And [分数]<=100",
            "Table|成绩|||ValidationText|分数必须在0到100之间",
            "Table|外部学生|||Connect|;DATABASE=/tmp/elsewhere/外部.mdb",
            "Query|优秀|Field|分数|Format|Fixed",
            "Relation|学生档案|||Attributes|16777216",
            "Query|更新年龄|||SQL|UPDATE 学生 SET 年龄=年龄+1",
            "Query|按姓名查|||SQL|PARAMETERS [请输入姓名] Text ( 255 ); SELECT 学号, 姓名, 年龄 FROM 学生 WHERE 姓名=[请输入姓名];",
            "Query|按姓名查|Field|姓名|Caption|学生姓名",
            "Query|按姓名查|Field|备注|Caption|备注",
            "Query|生成优秀|||SQL|SELECT 学号, 课程, 分数 INTO 优秀名单 FROM 成绩 WHERE 分数>=90",
            "Option||||Show Status Bar|True",
            "Option||||Default Font Size|11");

        private static string Good()
        {
            return Exam.Folder(Schema + Meta);
        }

        /// <summary>The same names, but without the work the key asks for.</summary>
        private static string Wrong()
        {
            // Differences from Good(): 学号 is TEXT(8) with no key; there is no NOT NULL, DEFAULT or
            // REFERENCES; 年龄 is INTEGER; 学生 gains a 备注 MEMO column and a third student 003; the
            // 001 student is 17. There is no 档案 table, 优秀 is unfiltered and sorted only by 学号,
            // there are no Connect, Relation or 更新年龄 rows, and 生成优秀 leaves out 课程 and takes
            // 分数>=80.
            return Exam.Folder(
                "CREATE TABLE 学生 (学号 TEXT(8), 姓名 TEXT(20), 性别 TEXT(1), 年龄 INTEGER, 入学日期 DATETIME, 党员 BIT, 奖学金 CURRENCY, 备注 MEMO);\n" +
                "CREATE TABLE 成绩 (学号 TEXT(10), 课程 TEXT(20), 分数 DOUBLE);\n" +
                "CREATE TABLE 外部学生 (学号 TEXT(10), 姓名 TEXT(20));\n" +
                "INSERT INTO 学生 VALUES ('001', '张三', '男', 17, '2020-09-01', 1, 500, NULL), ('002', '李四', '女', 19, '2020-09-02', 0, NULL, NULL), " +
                "('003', '王五', '男', 20, '2020-09-03', 1, 800, NULL);\n" +
                "INSERT INTO 成绩 VALUES ('001', '数学', 95), ('002', '数学', 85);\n" +
                "CREATE VIEW 优秀 AS SELECT 学号, 课程 FROM 成绩 ORDER BY 学号;\n" +
                Exam.Meta(
                    "Table|学生|||Description|学生表",
                    "Table|学生|||FrozenColumns|3",
                    "Table|学生|Field|学号|InputMask|999999",
                    "Table|学生|Field|姓名|Caption|姓名",
                    "Table|学生|Field|性别|DisplayControl|109",
                    "Table|学生|Field|性别|RowSourceType|Table/Query",
                    "Table|学生|Field|年龄|ColumnHidden|False",
                    "Table|学生|Field|年龄|ColumnOrder|1",
                    "Table|学生|Field|年龄|ValidationRule|>=15",
                    "Table|学生|Field|年龄|ValidationText|年龄错误",
                    "Table|学生|Field|入学日期|Format|Short Date",
                    "Table|学生|Field|奖学金|Format|Standard",
                    "Table|学生|Field|奖学金|DecimalPlaces|0",
                    "Table|成绩|||ValidationRule|[分数]>=0",
                    "Table|成绩|||ValidationText|分数错误",
                    "Query|按姓名查|||SQL|PARAMETERS [请输入姓名] Text ( 255 ); SELECT 学号, 姓名 FROM 学生 WHERE 姓名=[请输入姓名];",
                    "Query|按姓名查|Field|学号|Type|10",
                    "Query|按姓名查|Field|姓名|Type|10",
                    "Query|生成优秀|||SQL|SELECT 学号, 分数 INTO 优秀名单 FROM 成绩 WHERE 分数>=80",
                    "Option||||Show Status Bar|False",
                    "Option||||Default Font Size|9"));
        }

        /// <summary>
        /// Reads the folder's exam.mdb directly through Microsoft.Data.Sqlite to see what a check
        /// left behind. With pooling off, disposing the connection releases the file before the
        /// next score.
        /// </summary>
        private static object Scalar(string dir, string sql)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + Path.Combine(dir, "exam.mdb") + ";Pooling=False"))
            {
                conn.Open();
                using (SqliteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    // A count(*) comes back as a long, which is why callers compare with 2L and
                    // 0L.
                    return cmd.ExecuteScalar();
                }
            }
        }

        [Fact]
        public void QueryName()
        {
            const string key = "#B\nqueryname|exam.mdb|2|查询名错误|更新年龄\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            // 更新年龄 is a saved query only in Good()'s Meta.
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Equal(0f, Exam.Score(Good(), "#B\nqueryname|exam.mdb|2|查询名错误\n#E\n"));
            Assert.Contains("[CheckQueryName]queryname约定项数不符合要求", Exam.Log());
        }

        [Fact]
        public void FieldPropertyReadsEveryKey()
        {
            // Each entry is field|key line. For example, m stands against the InputMask 000000, dp
            // against DecimalPlaces 2, and c against Caption 学生姓名. sz=10, n=true and the two d
            // entries stand against TEXT(10), NOT NULL and the DEFAULT clauses in Schema. s=长日期
            // and my=固定 stand against the Formats Long Date and Fixed.
            string[] rules =
            {
                "学号|m=000000", "学号|sz=10", "奖学金|dp=2", "性别|se=111|value list|男;女", "年龄|r=>=15 and <=30|between 15 and 30",
                "年龄|t=年龄应在15到30之间", "姓名|n=true", "姓名|c=学生姓名", "学号|f=1", "年龄|nf=1", "年龄|h=true",
                "入学日期|d=2020-09-01", "性别|d=男", "入学日期|s=长日期", "奖学金|my=固定"
            };
            string key = "";
            foreach (string rule in rules)
            {
                string[] r = rule.Split(new[] { '|' }, 2);
                // For 年龄|r=>=15 and <=30|between 15 and 30, Split with a limit of 2 keeps the
                // later '|' in the second part. The header therefore ends r错|年龄, and the whole of
                // r=>=15 and <=30|between 15 and 30 becomes the block's line.
                key += "#B\nfieldproperty|exam.mdb$学生|1|" + r[1].Split('=')[0] + "错|" + r[0] + "\n" + r[1] + "\n#E\n";
            }
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Equal(0f, Exam.Score(Good(), "#B\nfieldproperty|exam.mdb$学生|2|字段属性错\nm=000000\n#E\n"));
            // The header lacks the field name.
            Assert.Contains("[FieldProperty]约定第一行项数不符合要求", Exam.Log());
        }

        [Fact]
        public void CheckTableDefAcc()
        {
            // Each line is field#type#size. 学号 is TEXT(10) in Good() but TEXT(8) in Wrong(), and
            // 年龄 is BYTE in Good() but INTEGER in Wrong().
            const string key = "#B\nchecktabledefacc|exam.mdb$学生|2|表结构错\n学号#202#10\n姓名#202#20\n年龄#17#1\n入学日期#7\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Equal(0f, Exam.Score(Good(), "#B\nchecktabledefacc|exam.mdb$学生|2|表结构错\n学号\n#E\n"));
            // A line with only a field name logs an error.
            Assert.Contains("[CheckTableDefAcc]错误", Exam.Log());
        }

        [Fact]
        public void CheckTableDefAccChecksEveryLineAndValueLines()
        {
            string good = Good();
            // A field the table lacks, after a good line.
            Assert.Equal(0f, Exam.Score(good, "#B\nchecktabledefacc|exam.mdb$学生|2|表结构错\n学号#202#10\n备注#203\n#E\n"));
            // Value lines: the row whose key (the first line's field) is 001, one value per line below it; Yes/No reads True/False.
            const string values = "#B\nchecktabledefacc|exam.mdb$学生|2|表结构错\n学号#202#10\n姓名#202#20\n年龄#17#1\n党员#11\n{0}\n#E\n";
            // The two $ rows match Schema's INSERT: the 001 student is 18 and a member, and the
            // 002 student is 19 and not.
            Assert.Equal(10f, Exam.Score(good, string.Format(values, "$001#张三#18#true\n$002#李四#19#false")));
            // The 001 row's name is not NULL, so this line fails and the log names the field 姓名.
            Assert.Equal(0f, Exam.Score(good, string.Format(values, "$001#NULL#18#true")));
            // No 学号 009 exists.
            Assert.Equal(0f, Exam.Score(good, string.Format(values, "$009#张三#18#true")));
            Assert.Contains("[CheckTableDefAcc] 表”学生”中的字段”姓名”检测错误！", Exam.Log());
        }

        [Fact]
        public void CheckTableDefAccOnALinkedTable()
        {
            string good = Good();
            // The Connect row names 外部.mdb in another folder. Yet the facts expect the file flag
            // to pass only where 外部.mdb sits in the exam folder: a fresh Good() scores 0 on the
            // same key.
            File.WriteAllText(Path.Combine(good, "外部.mdb"), "");
            const string file = "#B\nchecktabledefacc|exam.mdb$外部学生|2|链接表错|1|1\n#E\n";
            const string linked = "#B\nchecktabledefacc|exam.mdb$外部学生|2|链接表错|1\n学号#202#10\n#E\n";
            Assert.Equal(10f, Exam.Score(good, file));
            Assert.Equal(10f, Exam.Score(good, linked));
            Assert.Equal(0f, Exam.Score(Good(), file));
            // Wrong()'s 外部学生 has no Connect row, so it is not a link.
            Assert.Equal(0f, Exam.Score(Wrong(), linked));
        }

        [Fact]
        public void CheckTableDefDel()
        {
            // 备注 is absent from Good()'s 学生 but is a MEMO column in Wrong()'s.
            const string key = "#B\nchecktabledefdel|exam.mdb$学生|2|字段未删除\n备注\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Equal(0f, Exam.Score(Good(), "#B\nchecktabledefdel|exam.mdb$学生|2|字段未删除\n#E\n"));
            // Without a field line, the check logs that the field in 学生 was not deleted.
            Assert.Contains("[CheckTableDefDel]checktabledefdel表“学生”中指定的字段未删除！", Exam.Log());
        }

        [Fact]
        public void CheckRelationAccWithAndWithoutAttributes()
        {
            const string plain = "#B\ncheckrelationacc|exam.mdb$学生|2|关系错\n学号\n成绩$学号\n#E\n";
            // plain gives only the two tables' fields, while cascade adds three trailing items.
            // Both hold for 成绩's REFERENCES clause with ON UPDATE and ON DELETE CASCADE.
            const string cascade = "#B\ncheckrelationacc|exam.mdb$学生|2|关系错|0|2|0\n学号\n成绩$学号\n#E\n";
            string good = Good();
            Assert.Equal(10f, Exam.Score(good, plain));
            Assert.Equal(10f, Exam.Score(good, cascade));
            // A lone 2 lands in the first trailing slot, which the next fact shows is the
            // uniqueness flag, so it fails where 0|2|0 passes.
            Assert.Equal(0f, Exam.Score(good, "#B\ncheckrelationacc|exam.mdb$学生|2|关系错|2\n学号\n成绩$学号\n#E\n"));
            Assert.Equal(0f, Exam.Score(Wrong(), plain));
            // The line naming the foreign table and its field is missing.
            Assert.Equal(0f, Exam.Score(good, "#B\ncheckrelationacc|exam.mdb$学生|2|关系错|0|2|0\n学号\n#E\n"));
            Assert.Contains("[CheckRelationAcc]错误", Exam.Log());
        }

        [Fact]
        public void CheckRelationAccReadsUniqueAndJoinType()
        {
            string good = Good();
            // 档案's key is its whole primary key: one-to-one, so unique and not plain enforced.
            Assert.Equal(10f, Exam.Score(good, "#B\ncheckrelationacc|exam.mdb$学生|2|关系错|1\n学号\n档案$学号\n#E\n"));
            // Marking the one-to-one relation as not unique fails.
            Assert.Equal(0f, Exam.Score(good, "#B\ncheckrelationacc|exam.mdb$学生|2|关系错|0\n学号\n档案$学号\n#E\n"));
            // The Relation row adds the left join.
            Assert.Equal(10f, Exam.Score(good, "#B\ncheckrelationacc|exam.mdb$学生|2|关系错|1||1\n学号\n档案$学号\n#E\n"));
            // A third slot of 0 denies the left join, so this scores 0.
            Assert.Equal(0f, Exam.Score(good, "#B\ncheckrelationacc|exam.mdb$学生|2|关系错|1||0\n学号\n档案$学号\n#E\n"));
        }

        [Fact]
        public void CheckTbValTakesTheWholeRuleWithItsSpaces()
        {
            // The rule and the text stand against 成绩's table-level ValidationRule and
            // ValidationText. Wrong() keeps only [分数]>=0.
            const string key = "#B\nchecktbval|exam.mdb|2|有效性规则错|成绩\nVR [分数]>=0 And [分数]<=100\nVT 分数必须在0到100之间\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            // A VR line with nothing after it logs an error.
            Assert.Equal(0f, Exam.Score(Good(), "#B\nchecktbval|exam.mdb|2|有效性规则错|成绩\nVR\n#E\n"));
            Assert.Contains("[CheckTbVal]错误", Exam.Log());
        }

        [Fact]
        public void TableAttr()
        {
            // Both entries stand against the Table rows for 学生. Wrong() has 学生表 and 3.
            const string key = "#B\ntableattr|exam.mdb$学生|2|表属性错\nDescription=学生基本信息\nFrozenColumns=2\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            // A property the table lacks, after a good entry.
            Assert.Equal(0f, Exam.Score(Good(), "#B\ntableattr|exam.mdb$学生|2|表属性错\nDescription=学生基本信息\nSubdatasheetName=成绩\n#E\n"));
            // An entry without '=' logs an error.
            Assert.Equal(0f, Exam.Score(Good(), "#B\ntableattr|exam.mdb$学生|2|表属性错\nDescription\n#E\n"));
            Assert.Contains("[Tableattr]错误", Exam.Log());
        }

        [Fact]
        public void FieldSetAttrOnATableFieldAndAQueryField()
        {
            // Caption comes from the Field row, and Required=True from 姓名's NOT NULL. The query
            // key reads the Format row on 优秀's 分数.
            const string table = "#B\nfieldsetattr|exam.mdb$学生$姓名|2|字段属性错\nCaption=学生姓名\nRequired=True\n#E\n";
            const string query = "#B\nfieldsetattr|exam.mdb$优秀$分数|2|字段属性错\nFormat=Fixed\n#E\n";
            string good = Good(), wrong = Wrong();
            Assert.Equal(10f, Exam.Score(good, table));
            Assert.Equal(10f, Exam.Score(good, query));
            // The column after the second "$" counts inside #MAX and #AND groups too.
            Assert.Equal(10f, Exam.Score(good, "#MAX\n" + table + "#ENDMAX\n#AND\n" + table + "#ENDAND\n"));
            Assert.Equal(0f, Exam.Score(wrong, table));
            // Wrong() has Caption 姓名 and no NOT NULL on the table, and no Format row on the query
            // field.
            Assert.Equal(0f, Exam.Score(wrong, query));
            // A wrong value, then a property the field lacks, each after a good entry.
            Assert.Equal(0f, Exam.Score(good, "#B\nfieldsetattr|exam.mdb$学生$姓名|2|字段属性错\nCaption=学生姓名\nRequired=False\n#E\n"));
            // Good() sets no Format on 姓名.
            Assert.Equal(0f, Exam.Score(good, "#B\nfieldsetattr|exam.mdb$学生$姓名|2|字段属性错\nCaption=学生姓名\nFormat=@\n#E\n"));
            Assert.Contains("[fieldsetattr]错误", Exam.Log());
        }

        [Fact]
        public void QueryOrder()
        {
            // Given 优秀's ORDER BY 分数 DESC, 学号, 2 marks a descending field and 1 an ascending one.
            // Wrong() sorts only by 学号.
            const string key = "#B\nqueryorder|exam.mdb|2|排序错|优秀\n分数=2\n学号=1\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Equal(0f, Exam.Score(Good(), "#B\nqueryorder|exam.mdb|2|排序错|优秀\n分数\n#E\n"));
            Assert.Contains("[QueryOrder]错误：", Exam.Log());
        }

        [Fact]
        public void QueryOrderFailsOnAnyEntryThatDoesNotHold()
        {
            string good = Good();
            // An ascending field the SQL lacks, after a good entry.
            Assert.Equal(0f, Exam.Score(good, "#B\nqueryorder|exam.mdb|2|排序错|优秀\n分数=2\n课程=1\n#E\n"));
            // A descending entry on SQL without ORDER BY, then an unsorted one.
            Assert.Equal(0f, Exam.Score(good, "#B\nqueryorder|exam.mdb|2|排序错|按姓名查\n学号=2\n年龄=0\n#E\n"));
            // A row without '=' after a good entry.
            Assert.Equal(0f, Exam.Score(good, "#B\nqueryorder|exam.mdb|2|排序错|优秀\n分数=2\n学号\n#E\n"));
        }

        [Fact]
        public void QueryNewTableWhenTheTableIsNewAndWhenItIsThere()
        {
            // The header in another order than the result's columns (学号, 课程, 分数).
            const string key = "#B\nquerynewtable|exam.mdb|2|生成表错|生成优秀|优秀名单\n分数|学号|课程\n95|001|数学\n92|002|语文\n#E\n";
            string dir = Good();
            // 优秀名单 does not exist yet, so the query creates it and keeps the two rows with 分数>=90
            // (95 and 92), leaving out 80.
            Assert.Equal(10f, Exam.Score(dir, key));
            Assert.Equal(2L, Scalar(dir, "SELECT count(*) FROM 优秀名单"));
            // Now the table is there: the query makes temp_优秀名单, which is graded and dropped.
            Scalar(dir, "DELETE FROM 优秀名单");
            Assert.Equal(10f, Exam.Score(dir, key));
            // The result holds 学号, 课程 and 分数 in that order, so the changed 分数 is logged as row 2,
            // column 3, even though 分数 comes first in the key's header.
            Assert.Equal(0f, Exam.Score(dir, key.Replace("92|002", "93|002")));
            // The emptied 优秀名单 stays empty and no temp_ table is left, so grading wrote nothing
            // into the existing table.
            Assert.Equal(0L, Scalar(dir, "SELECT count(*) FROM 优秀名单"));
            Assert.Equal(0L, Scalar(dir, "SELECT count(*) FROM sqlite_master WHERE name LIKE 'temp!_%' ESCAPE '!'"));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            // Without the target table name, the header is rejected.
            Assert.Equal(0f, Exam.Score(dir, "#B\nquerynewtable|exam.mdb|2|生成表错|生成优秀\n分数|学号|课程\n95|001|数学\n#E\n"));
            string log = Exam.Log();
            Assert.Contains("中表优秀名单中第2行第3列内容设置错误！", log);
            Assert.Contains("[CheckQueryNewTable]约定第一行项数不符合要求", log);
        }

        [Fact]
        public void QueryNewTableWhoseQueryNeverRanLeavesTheOtherRulesGraded()
        {
            string dir = Good();
            // With 优秀名单 already present and 生成良好 naming no saved query, the make-table rule fails.
            // The fact expects 2 from ping() and only 生成表错 in ShowErr, so the checkoption block
            // after it is still graded.
            Scalar(dir, "CREATE TABLE 优秀名单 (学号 TEXT(10), 课程 TEXT(20), 分数 DOUBLE)");
            AccessPing ping = Exam.Ping(dir, "#B\nquerynewtable|exam.mdb|2|生成表错|生成良好|优秀名单\n学号|课程|分数\n001|数学|95\n#E\n" +
                "#B\ncheckoption|exam.mdb|2|选项错\nShow Status Bar=True\n#E\n", 4);
            Assert.Equal(2f, ping.ping());
            Assert.Equal("生成表错\r\n", ping.ShowErr);
        }

        [Fact]
        public void CheckFieldAccInModeF()
        {
            // The first line finds the 002 row by field$value pairs. The second lists the 001 row
            // in column order, with its date written without leading zeros against the stored one.
            // Wrong() has the 001 student aged 17.
            const string key = "#B\ncheckfieldacc|exam.mdb$学生|2|记录错|F\n学号$002#姓名$李四#年龄$19\n001#张三#男#18#2020-9-1#1#500\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            // A row giving only two of the seven fields fails the find.
            Assert.Equal(0f, Exam.Score(Good(), "#B\ncheckfieldacc|exam.mdb$学生|2|记录错|F\n001#张三\n#E\n"));
            Assert.Contains("“中检测查找表中是否有此记录失败！", Exam.Log());
        }

        [Fact]
        public void CheckFieldAccInModeFDel()
        {
            const string key = "#B\ncheckfieldacc|exam.mdb$学生|2|删除错|F|DEL\n学号$003\n#E\n";
            // Good() has no 003 row, while Wrong() does.
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            // The positional form fails under DEL even though Good() has no 003 row.
            Assert.Equal(0f, Exam.Score(Good(), "#B\ncheckfieldacc|exam.mdb$学生|2|删除错|F|DEL\n003#王五\n#E\n"));
            Assert.Contains("“中检测查找表中是否已删除了该记录失败！", Exam.Log());
        }

        [Fact]
        public void CheckFieldAccInModeFRow()
        {
            // The first row of Good()'s 学生 is 001 aged 18; in Wrong() it is 001 aged 17.
            const string key = "#B\ncheckfieldacc|exam.mdb$学生|2|第1行错|F|1\n学号$001#年龄$18\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            // An entry that fails is not hidden by a later one that passes.
            Assert.Equal(0f, Exam.Score(Good(), "#B\ncheckfieldacc|exam.mdb$学生|2|第1行错|F|1\n学号$001#年龄$17\n姓名$张三\n#E\n"));
            // The 001 student is 男, so the first line fails, and the second line, which holds,
            // does not make up for it.
            Assert.Equal(0f, Exam.Score(Good(), "#B\ncheckfieldacc|exam.mdb$学生|2|第1行错|F|1\n001#张三#女\n001#张三\n#E\n"));
            // 学生 has two rows, so row 5 is out of range and is logged.
            Assert.Equal(0f, Exam.Score(Good(), "#B\ncheckfieldacc|exam.mdb$学生|2|第5行错|F|5\n学号$001\n#E\n"));
            Assert.Contains("“中检测的行数大于表的最大记录数！", Exam.Log());
        }

        [Fact]
        public void CheckOption()
        {
            // Both entries stand against the Option rows. Wrong() has False and 9.
            const string key = "#B\ncheckoption|exam.mdb|2|选项错\nShow Status Bar=True\nDefault Font Size=11\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            // An option line without '=' logs an error.
            Assert.Equal(0f, Exam.Score(Good(), "#B\ncheckoption|exam.mdb|2|选项错\nShow Status Bar\n#E\n"));
            Assert.Contains("[CheckOption]错误", Exam.Log());
        }

        [Fact]
        public void CheckQueryDefAccOnAParameterQueryThroughDao()
        {
            // With the trailing 1, the listed fields must cover all three of the query's columns;
            // without it, 年龄 and 学号 pass on their own. Listing two of three with the 1 fails, and
            // Wrong()'s query lacks 年龄.
            const string key = "#B\ncheckquerydefacc|exam.mdb$按姓名查|2|字段错|1\n学号\n姓名\n年龄\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(10f, Exam.Score(Good(), "#B\ncheckquerydefacc|exam.mdb$按姓名查|2|字段错\n年龄\n学号\n#E\n"));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Equal(0f, Exam.Score(Good(), "#B\ncheckquerydefacc|exam.mdb$按姓名查|2|字段错|1\n学号\n姓名\n#E\n"));
            // Its fields come from its SQL: a Field row naming a column the SQL lacks adds none.
            Assert.Equal(0f, Exam.Score(Good(), "#B\ncheckquerydefacc|exam.mdb$按姓名查|2|字段错\n备注\n#E\n"));
            // Type and size come from the base column, the rest from the Field rows.
            Assert.Equal(10f, Exam.Score(Good(), "#B\nfieldsetattr|exam.mdb$按姓名查$姓名|2|字段属性错\nCaption=学生姓名\nSize=20\n#E\n"));
            Assert.Contains("[CheckQueryDefAcc]数据库exam.mdb的表按姓名查的列名与约束中的列名不匹配！", Exam.Log());
        }
    }
}
