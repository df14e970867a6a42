// Rule parsing and scoring: plain rules, #MAX and #AND groups, scaling, unknown names, zero weights.
// checkfile is the check used, since it needs only a text file.
using System.IO;
using Xunit;

namespace MileBex.Tests
{
    public class GradingTests
    {
        /// <summary>
        /// Writes a two-row answer file into the folder from Exam.Folder(null), so each test checks
        /// against the same known text.
        /// </summary>
        private static string Folder()
        {
            string dir = Exam.Folder(null);
            File.WriteAllText(Path.Combine(dir, "答案.txt"), "学号 姓名\r\n001 张三\r\n");
            return dir;
        }

        /// <summary>
        /// {0} is the rule's weight and {1} the error text shown when it fails; the row after the
        /// rule line is the text to look for, which is in the file for Pass and not for Fail.
        /// </summary>
        private const string Pass = "#B\ncheckfile|答案.txt|{0}|{1}\n张三\n#E\n";
        private const string Fail = "#B\ncheckfile|答案.txt|{0}|{1}\n李四\n#E\n";

        [Fact]
        public void PlainRulesAreSummedAndScaledToTheTotal()
        {
            // Weights 3 and 1 give 4; the passing rule earns 3, and 3 of 4 scaled to 20 is 15.
            string key = string.Format(Pass, 3, "甲错") + string.Format(Fail, 1, "乙错");
            AccessPing ping = Exam.Ping(Folder(), key, 20);
            Assert.Equal(15f, ping.ping());
            Assert.Equal("乙错\r\n", ping.ShowErr);
        }

        [Fact]
        public void MaxGroupScoresItsBestRule()
        {
            // The group counts its last weight, 2, and earns 2 from its passing rule; with the
            // plain rule that is 4 of 4, scaled to 8.
            string key = "#MAX\n" + string.Format(Fail, 4, "甲错") + string.Format(Pass, 2, "乙错") + "#ENDMAX\n"
                + string.Format(Pass, 2, "丙错");
            AccessPing ping = Exam.Ping(Folder(), key, 8);
            Assert.Equal(8f, ping.ping());
            Assert.Equal("", ping.ShowErr);
        }

        [Fact]
        public void MaxGroupWithNothingPassingCountsItsLastWeightAndListsEveryError()
        {
            // No rule in the group passes, so only the plain rule's 2 is earned out of 2 + 2,
            // which gives 4 of 8.
            string key = "#MAX\n" + string.Format(Fail, 4, "甲错") + string.Format(Fail, 2, "乙错") + "#ENDMAX\n"
                + string.Format(Pass, 2, "丙错");
            AccessPing ping = Exam.Ping(Folder(), key, 8);
            Assert.Equal(4f, ping.ping());
            Assert.Equal("甲错\r\n乙错\r\n", ping.ShowErr);
        }

        [Fact]
        public void AndGroupScoresItsLastWeightOnlyWhenEveryRulePasses()
        {
            // Both rules pass, so the group earns its last weight and Exam.Score gives the full
            // 10.
            string all = "#AND\n" + string.Format(Pass, 2, "甲错") + string.Format(Pass, 4, "乙错") + "#ENDAND\n";
            Assert.Equal(10f, Exam.Score(Folder(), all));
            // One failure loses the group's weight of 4, so only 4 of 8 is earned; only the
            // failing rule's error is listed.
            string one = "#AND\n" + string.Format(Fail, 2, "甲错") + string.Format(Pass, 4, "乙错") + "#ENDAND\n"
                + string.Format(Pass, 4, "丙错");
            AccessPing ping = Exam.Ping(Folder(), one, 8);
            Assert.Equal(4f, ping.ping());
            Assert.Equal("甲错\r\n", ping.ShowErr);
        }

        [Fact]
        public void UnknownCheckAndZeroWeightScoreNothingAndAreLogged()
        {
            // The unknown check keeps its 2 in the total but earns nothing; the zero-weight rule
            // adds nothing; 2 of 4 scaled to 10 is 5.
            string key = "#B\nnosuchcheck|答案.txt|2|未知错\n张三\n#E\n" + string.Format(Pass, 0, "零权错") + string.Format(Pass, 2, "甲错");
            AccessPing ping = Exam.Ping(Folder(), key, 10);
            Assert.Equal(5f, ping.ping());
            Assert.Equal("未知错\r\n零权错\r\n", ping.ShowErr);
            string log = Exam.Log();
            Assert.Contains("检测[ nosuchcheck ]约定命令名错误！", log);
            Assert.Contains("约定权值设置错误", log);
        }

        [Fact]
        public void CheckFileNeedsEveryRowInTheFile()
        {
            string dir = Folder();
            // Both rows are in the file, so the rule passes; one missing row, or a missing file,
            // scores 0.
            Assert.Equal(10f, Exam.Score(dir, "#B\ncheckfile|答案.txt|2|文件错\n001\n张三\n#E\n"));
            Assert.Equal(0f, Exam.Score(dir, "#B\ncheckfile|答案.txt|2|文件错\n001\n李四\n#E\n"));
            Assert.Equal(0f, Exam.Score(dir, "#B\ncheckfile|没有.txt|2|文件错\n张三\n#E\n"));
            Assert.Contains("[CheckExistFile]不存在文件", Exam.Log());
        }
    }
}
