// The checks that reach the database through OLE DB and ODBC only: keys, indexes, tables, saved
// queries and records, each on a stand-in database the test makes.
using System.IO;
using Xunit;

namespace MileBex.Tests
{
    public class DataChecksTests
    {
        /// <summary>
        /// SQL that builds the right database. 学生 has a one-column primary key, a unique index on
        /// 姓名 and a plain index on 年龄. 成绩 has a two-column key. The view 优秀 keeps scores of at
        /// least 90 ordered by 学号, so it returns 001/95 and 002/92, the rows the result test
        /// expects.
        /// </summary>
        private const string Schema =
            "CREATE TABLE 学生 (学号 TEXT(10) PRIMARY KEY, 姓名 TEXT(20) NOT NULL, 年龄 BYTE, 入学日期 DATETIME);\n" +
            "CREATE UNIQUE INDEX 姓名索引 ON 学生(姓名);\n" +
            "CREATE INDEX 年龄索引 ON 学生(年龄);\n" +
            "CREATE TABLE 成绩 (学号 TEXT(10), 课程 TEXT(20), 分数 DOUBLE, PRIMARY KEY (学号, 课程));\n" +
            "INSERT INTO 学生 VALUES ('001', '张三', 18, '2020-09-01'), ('002', '李四', 19, '2020-09-02');\n" +
            "INSERT INTO 成绩 VALUES ('001', '数学', 95), ('002', '数学', 80), ('002', '语文', 92);\n" +
            "CREATE VIEW 优秀 AS SELECT 学号, 分数 FROM 成绩 WHERE 分数>=90 ORDER BY 学号;\n";

        /// <summary>
        /// Two saved queries laid out for Exam.Meta. 更新年龄 is an UPDATE statement, and 按姓名查 is a
        /// select that declares the parameter [请输入姓名]. The type, parameter and rule tests read
        /// these.
        /// </summary>
        private static readonly string Queries = Exam.Meta(
            "Query|更新年龄|||SQL|UPDATE 学生 SET 年龄=年龄+1",
            "Query|按姓名查|||SQL|PARAMETERS [请输入姓名] Text ( 255 ); SELECT * FROM 学生 WHERE 姓名=[请输入姓名];");

        private static string Good()
        {
            // The right answer is the schema followed by the saved queries, in one folder.
            return Exam.Folder(Schema + Queries);
        }

        /// <summary>The same names, but without the work the key asks for.</summary>
        private static string Wrong()
        {
            // Every difference is here on purpose. 学生 has no key and no indexes, and 成绩 is keyed
            // on 学号 alone. Student 001 is 17, and 003 stands where 002 should. The view selects 课程
            // at 80 or more. Both saved queries are plain selects with no parameter.
            return Exam.Folder(
                "CREATE TABLE 学生 (学号 TEXT(10), 姓名 TEXT(20), 年龄 BYTE, 入学日期 DATETIME);\n" +
                "CREATE TABLE 成绩 (学号 TEXT(10), 课程 TEXT(20), 分数 DOUBLE, PRIMARY KEY (学号));\n" +
                "INSERT INTO 学生 VALUES ('001', '张三', 17, '2020-09-01'), ('003', '王五', 19, '2020-09-02');\n" +
                "INSERT INTO 成绩 VALUES ('001', '数学', 95), ('002', '语文', 85);\n" +
                "CREATE VIEW 优秀 AS SELECT 学号, 课程 FROM 成绩 WHERE 分数>=80;\n" +
                Exam.Meta("Query|更新年龄|||SQL|SELECT * FROM 学生",
                          "Query|按姓名查|||SQL|SELECT * FROM 学生 WHERE 姓名='张三'"));
        }

        [Fact]
        public void CheckPrimaryAcc()
        {
            // The key line names PrimaryKey and then both key fields. The right database matches
            // it, while Wrong() keys 成绩 on 学号 only; the misspelt "Primary" then fails even on the
            // right database and is logged as a spelling error.
            const string key = "#B\ncheckprimaryacc|exam.mdb$成绩|2|主键错误\nPrimaryKey#学号#课程\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Equal(0f, Exam.Score(Good(), "#B\ncheckprimaryacc|exam.mdb$成绩|2|主键错误\nPrimary#学号\n#E\n"));
            Assert.Contains("(PrimaryKey拼写错误)", Exam.Log());
        }

        [Fact]
        public void CheckIndexAcc()
        {
            // Each line is an index name, its field and a flag. On the right schema the unique
            // 姓名索引 and the primary key take 1 and the plain 年龄索引 takes 0, so asking 年龄索引 for 1
            // fails.
            const string key = "#B\ncheckindexacc|exam.mdb$学生|2|索引错误\n姓名索引#姓名|1\n年龄索引#年龄|0\nPrimaryKey#学号|1\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Equal(0f, Exam.Score(Good(), "#B\ncheckindexacc|exam.mdb$学生|2|索引错误\n年龄索引#年龄|1\n#E\n"));
        }

        [Fact]
        public void CheckDbDefAccInBothModes()
        {
            string good = Good();
            // Without a trailing |1, every listed name must be a table, so 学生#成绩 passes and 课程
            // fails. With |1 every listed name must be absent, so 旧表#临时表 passes and 成绩 fails. A
            // folder built from null has no database to open, and that failure is logged.
            Assert.Equal(10f, Exam.Score(good, "#B\ncheckdbdefacc|exam.mdb|2|库错误\n学生#成绩\n#E\n"));
            Assert.Equal(0f, Exam.Score(good, "#B\ncheckdbdefacc|exam.mdb|2|库错误\n学生#课程\n#E\n"));
            Assert.Equal(10f, Exam.Score(good, "#B\ncheckdbdefacc|exam.mdb|2|库错误|1\n旧表#临时表\n#E\n"));
            Assert.Equal(0f, Exam.Score(good, "#B\ncheckdbdefacc|exam.mdb|2|库错误|1\n旧表#成绩\n#E\n"));
            Assert.Equal(0f, Exam.Score(Exam.Folder(null), "#B\ncheckdbdefacc|exam.mdb|2|库错误\n学生\n#E\n"));
            Assert.Contains("[CheckDBDefAcc]打开数据库错误", Exam.Log());
        }

        [Fact]
        public void QueryTypeMatchesTheKindOfTheSavedQuery()
        {
            string good = Good();
            // 更新年龄 must give 6, while the view 优秀 and the parameter query 按姓名查 both give 1.
            Assert.Equal(10f, Exam.Score(good, "#B\nquerytype|exam.mdb|2|类型错误|更新年龄|6\n#E\n"));
            Assert.Equal(10f, Exam.Score(good, "#B\nquerytype|exam.mdb|2|类型错误|优秀|1\n#E\n"));
            Assert.Equal(10f, Exam.Score(good, "#B\nquerytype|exam.mdb|2|类型错误|按姓名查|1\n#E\n"));
            // A stored action query is no select query.
            Assert.Equal(0f, Exam.Score(good, "#B\nquerytype|exam.mdb|2|类型错误|更新年龄|1\n#E\n"));
            Assert.Equal(0f, Exam.Score(Wrong(), "#B\nquerytype|exam.mdb|2|类型错误|更新年龄|6\n#E\n"));
            // A sixth field that is not a number is rejected and logged, not scored.
            Assert.Equal(0f, Exam.Score(good, "#B\nquerytype|exam.mdb|2|类型错误|更新年龄|更新\n#E\n"));
            Assert.Contains("[CheckQueryType]querytype约定第6项书写有误", Exam.Log());
        }

        [Fact]
        public void QueryParameter()
        {
            // The first line carries the query name, a 1 and the parameter text. Dropping the 1
            // leaves too few fields, which is logged.
            const string key = "#B\nqueryparameter|exam.mdb|2|参数错误|按姓名查|1|[请输入姓名]\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Equal(0f, Exam.Score(Good(), "#B\nqueryparameter|exam.mdb|2|参数错误|按姓名查|[请输入姓名]\n#E\n"));
            Assert.Contains("[CheckQueryPar]约定第一行项数不符合要求", Exam.Log());
        }

        [Fact]
        public void QueryRule()
        {
            // The criteria line holds alternatives split by ';'. It passes although only 分数>=90 is
            // the view's own criterion, and it fails on Wrong(), whose view uses >=80. A key with
            // no criteria line is rejected as having the wrong number of lines.
            const string key = "#B\nqueryrule|exam.mdb|2|准则错误|优秀\n分数>90;分数>=90\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Equal(10f, Exam.Score(Good(), "#B\nqueryrule|exam.mdb|2|准则错误|按姓名查\n姓名=[请输入姓名]\n#E\n"));
            Assert.Equal(0f, Exam.Score(Good(), "#B\nqueryrule|exam.mdb|2|准则错误|优秀\n#E\n"));
            Assert.Contains("[CheckQueryRule]约定的行数不符合要求", Exam.Log());
        }

        [Fact]
        public void QueryResultComparesEveryRowByColumnName()
        {
            string good = Good();
            // The header names the columns, so their order may differ from the view's. A * matches
            // any value in its cell. Listing one row where the view returns two fails.
            Assert.Equal(10f, Exam.Score(good, "#B\nqueryresult|exam.mdb|2|结果错误|优秀\n分数|学号\n95|001\n92|002\n#E\n"));
            Assert.Equal(10f, Exam.Score(good, "#B\nqueryresult|exam.mdb|2|结果错误|优秀\n学号|分数\n*|95\n002|*\n#E\n"));
            // The second row differs; every row is compared.
            Assert.Equal(0f, Exam.Score(good, "#B\nqueryresult|exam.mdb|2|结果错误|优秀\n分数|学号\n95|001\n90|002\n#E\n"));
            Assert.Equal(0f, Exam.Score(Wrong(), "#B\nqueryresult|exam.mdb|2|结果错误|优秀\n分数|学号\n95|001\n92|002\n#E\n"));
            Assert.Equal(0f, Exam.Score(good, "#B\nqueryresult|exam.mdb|2|结果错误|优秀\n分数|学号\n95|001\n#E\n"));
            Assert.Contains("行数据内容不符合要求！2:1", Exam.Log());
            // A double-quoted pattern with a * at one end only.
            string like = Exam.Folder(Schema + "CREATE VIEW 张姓 AS SELECT 学号 FROM 学生 WHERE 姓名 LIKE \"张*\";");
            Assert.Equal(10f, Exam.Score(like, "#B\nqueryresult|exam.mdb|2|结果错误|张姓\n学号\n001\n#E\n"));
        }

        [Fact]
        public void CheckQueryDefAccThroughOdbc()
        {
            // With |1 the columns must come in the listed order, so 学号 then 分数 passes and the
            // reverse fails with a column mismatch. Without it the order is free.
            Assert.Equal(10f, Exam.Score(Good(), "#B\ncheckquerydefacc|exam.mdb$优秀|2|字段错误|1\n学号\n分数\n#E\n"));
            Assert.Equal(10f, Exam.Score(Good(), "#B\ncheckquerydefacc|exam.mdb$优秀|2|字段错误\n分数\n学号\n#E\n"));
            Assert.Equal(0f, Exam.Score(Good(), "#B\ncheckquerydefacc|exam.mdb$优秀|2|字段错误|1\n分数\n学号\n#E\n"));
            Assert.Equal(0f, Exam.Score(Wrong(), "#B\ncheckquerydefacc|exam.mdb$优秀|2|字段错误|1\n学号\n分数\n#E\n"));
            Assert.Contains("的第1列名【学号】与约束列名【分数】不匹配", Exam.Log());
        }

        [Fact]
        public void CheckFieldAccInModeA()
        {
            // Mode A rows are '#'-separated values in column order, and a row may stop early, as
            // 002#李四 does. The date 2020-9-1 matches the stored 2020-09-01. Wrong() fails on 001's
            // age and on the missing 002, and three rows against two records fails too.
            const string key = "#B\ncheckfieldacc|exam.mdb$学生|2|记录错误|A\n001#张三#18#2020-9-1\n002#李四\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Equal(0f, Exam.Score(Good(), "#B\ncheckfieldacc|exam.mdb$学生|2|记录错误|A\n001\n002\n003\n#E\n"));
            Assert.Contains("“中检测所有记录失败！", Exam.Log());
        }

        [Fact]
        public void CheckFieldAccInModeDel()
        {
            // In DEL mode a listed record must be absent. 003 is missing from the right database,
            // present in Wrong(), and a table with no rows also passes.
            const string key = "#B\ncheckfieldacc|exam.mdb$学生|2|删除错误|A|DEL\n003#王五\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            string empty = Exam.Folder("CREATE TABLE 学生 (学号 TEXT(10));");
            Assert.Equal(10f, Exam.Score(empty, key));
        }
    }
}
