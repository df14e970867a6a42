// The checks that reach forms, reports, their controls and macros through Access automation (AllForms,
// AllReports, AllMacros, DoCmd.OpenForm/OpenReport, Forms(0), Reports(0), Section(i), Controls), each
// on a stand-in database the test makes.
using System.Globalization;
using Xunit;

namespace MileBex.Tests
{
    public class FormChecksTests
    {
        /// <summary>
        /// The only table. The form's RecordSource names it, and Wrong() points the form at 成绩,
        /// which is never created.
        /// </summary>
        private const string Schema = "CREATE TABLE 学生 (学号 TEXT(10) PRIMARY KEY, 姓名 TEXT(20), 性别 TEXT(1));\n";

        /// <summary>
        /// Each row is '|'-separated: object kind, object name, an optional part kind and name
        /// (Control or Section), the property and its value. Empty middle fields set a property on
        /// the form, report or macro itself. The three reports differ only in which controls and
        /// sections they carry, and that difference is what the report-type test reads.
        /// </summary>
        private static readonly string Meta = Exam.Meta(
            "Form|学生信息|||Caption|学生基本信息",
            "Form|学生信息|||RecordSource|学生",
            "Form|学生信息|||NavigationButtons|False",
            "Form|学生信息|||ScrollBars|0",
            "Form|学生信息|||BorderStyle|1",
            "Form|学生信息|||CloseButton|False",
            "Form|学生信息|||RecordSelectors|False",
            "Form|学生信息|||AllowAdditions|False",
            "Form|学生信息|||AllowDeletions|False",
            "Form|学生信息|||AllowEdits|True",
            "Form|学生信息|||AllowFilters|False",
            "Form|学生信息|||Filter|[性别]=\"男\"",
            "Form|学生信息|||ControlBox|False",
            "Form|学生信息|||PictureTiling|True",
            "Form|学生信息|||Picture|C:\\考生\\背景.bmp",
            "Form|学生信息|||DividingLines|False",
            "Form|学生信息|||MinMaxButtons|0",
            "Form|学生信息|Control|标题标签|ControlType|100",
            "Form|学生信息|Control|标题标签|Section|1",
            "Form|学生信息|Control|标题标签|Caption|学生信息",
            "Form|学生信息|Control|确定按钮|ControlType|104",
            "Form|学生信息|Control|确定按钮|Caption|确定",
            "Form|学生信息|Control|确定按钮|Visible|True",
            "Form|学生信息|Control|确定按钮|Enabled|False",
            "Form|学生信息|Control|确定按钮|Picture|退出.bmp",
            "Form|学生信息|Control|确定按钮|Left|567",
            "Form|学生信息|Control|确定按钮|Top|1134",
            "Form|登录|||Caption|系统登录",
            "Report|成绩单|||Caption|成绩单",
            "Report|学生名单|Control|标题|ControlType|100",
            "Report|学生名单|Control|标题|Section|3",
            "Report|学生名单|Control|姓名|ControlType|109",
            "Report|学生卡片|Control|边框|ControlType|101",
            "Report|学生卡片|Control|姓名|ControlType|109",
            "Report|学生表格|Section|3|Height|0",
            "Report|学生表格|Control|姓名|ControlType|109",
            "Macro|自动运行|||Action|OpenForm");

        private static string Good()
        {
            return Exam.Folder(Schema + Meta);
        }

        /// <summary>The same forms and reports set up otherwise; no 登录, 成绩单 or 自动运行, and a 宏1.</summary>
        private static string Wrong()
        {
            // Each property of 学生信息 is turned the other way. Its 标题标签 and the report markers swap
            // types, and 学生卡片 loses its rectangle and gains a zero-height section 3 instead.
            return Exam.Folder(Schema + Exam.Meta(
                "Form|学生信息|||Caption|窗体1",
                "Form|学生信息|||RecordSource|成绩",
                "Form|学生信息|||NavigationButtons|True",
                "Form|学生信息|||ScrollBars|3",
                "Form|学生信息|||BorderStyle|2",
                "Form|学生信息|||CloseButton|True",
                "Form|学生信息|||RecordSelectors|True",
                "Form|学生信息|||AllowAdditions|True",
                "Form|学生信息|||AllowDeletions|True",
                "Form|学生信息|||AllowEdits|False",
                "Form|学生信息|||AllowFilters|True",
                "Form|学生信息|||Filter|[性别]=\"女\"",
                "Form|学生信息|||ControlBox|True",
                "Form|学生信息|||PictureTiling|False",
                "Form|学生信息|||Picture|(无)",
                "Form|学生信息|||DividingLines|True",
                "Form|学生信息|||MinMaxButtons|3",
                "Form|学生信息|Control|标题标签|ControlType|109",
                "Form|学生信息|Control|标题标签|Section|1",
                "Form|学生信息|Control|确定按钮|ControlType|104",
                "Form|学生信息|Control|确定按钮|Caption|Command1",
                "Form|学生信息|Control|确定按钮|Left|100",
                "Form|学生信息|Control|确定按钮|Top|1134",
                "Form|窗体1|||Caption|窗体1",
                "Report|报表1|||Caption|报表1",
                "Report|学生名单|Control|标题|ControlType|109",
                "Report|学生名单|Control|标题|Section|3",
                "Report|学生名单|Control|姓名|ControlType|100",
                "Report|学生卡片|Section|3|Height|0",
                "Report|学生卡片|Control|姓名|ControlType|109",
                "Report|学生表格|Control|标题|ControlType|100",
                "Report|学生表格|Control|标题|Section|3",
                "Report|学生表格|Control|姓名|ControlType|109",
                "Macro|宏1|||Action|OpenForm"));
        }

        [Fact]
        public void FormName()
        {
            // It passes only when a form named 登录 exists. A key without the form name field is
            // rejected and logged.
            const string key = "#B\nformname|exam.mdb|2|窗体名错误|登录\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Equal(0f, Exam.Score(Good(), "#B\nformname|exam.mdb|2|窗体名错误\n#E\n"));
            Assert.Contains("[CheckFormName]约定第一行项数不符合要求", Exam.Log());
            // Access's version text ("14.0") reads the same where the decimal separator is a comma.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The same key is scored again under a culture with a comma decimal separator. The
            // finally block restores the culture so other tests on this thread keep theirs.
            CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
            try
            {
                Assert.Equal(10f, Exam.Score(Good(), key));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ReportName()
        {
            // An extra trailing field is rejected just as a missing one is, so the first line
            // needs exactly this many fields.
            const string key = "#B\nreportname|exam.mdb|2|报表名错误|成绩单\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Equal(0f, Exam.Score(Good(), "#B\nreportname|exam.mdb|2|报表名错误|成绩单|1\n#E\n"));
            Assert.Contains("[CheckReportName]约定第一行项数不符合要求", Exam.Log());
        }

        [Fact]
        public void ReportTypeReadsEveryKind()
        {
            // 1: no marker control (a page header is there); 2: a label in the page header; 3: a rectangle in the detail.
            const string key = "#B\nreporttype|exam.mdb|1|表格式报表错|学生表格|1\n#E\n" +
                "#B\nreporttype|exam.mdb|1|纵栏式报表错|学生名单|2\n#E\n" +
                "#B\nreporttype|exam.mdb|1|标签式报表错|学生卡片|3\n#E\n";
            // All three blocks must hold for 10. Wrong() swaps the layouts, so the table-style
            // check fails first and is logged. A key without the type field is rejected.
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Contains("[CheckReportType]表格式报表错！", Exam.Log());
            Assert.Equal(0f, Exam.Score(Good(), "#B\nreporttype|exam.mdb|2|报表类型错|学生名单\n#E\n"));
            Assert.Contains("[CheckReportType]约定第一行项数不符合要求", Exam.Log());
        }

        [Fact]
        public void FormButton()
        {
            // The last field must equal MinMaxButtons, which is 0 here and 3 in Wrong(). A form
            // that does not exist is logged as not found.
            const string key = "#B\nformbutton|exam.mdb|2|最大化最小化按钮错|学生信息|0\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Equal(0f, Exam.Score(Good(), "#B\nformbutton|exam.mdb|2|最大化最小化按钮错|学生窗体|0\n#E\n"));
            Assert.Contains("[CheckFormButton]错误,没有找到要评分的窗体", Exam.Log());
        }

        [Fact]
        public void CheckTypeOnFormAndReport()
        {
            // The field after the message is 1 with the form 学生信息 and 2 with the report 学生名单. Next
            // come the section and the control name, and the second line is the expected type.
            // Leaving out that second line is rejected as the wrong line count.
            const string key = "#B\nchecktype|exam.mdb|1|窗体标签类型错|1|学生信息|1|标题标签\n100\n#E\n" +
                "#B\nchecktype|exam.mdb|1|报表标签类型错|2|学生名单|3|标题\n100\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Equal(0f, Exam.Score(Good(), "#B\nchecktype|exam.mdb|1|窗体标签类型错|1|学生信息|1|标题标签\n#E\n"));
            Assert.Contains("[CheckCtlType]约定的行数不符合要求", Exam.Log());
        }

        [Fact]
        public void Button()
        {
            // Each line is Property=value for the button. Wrong() gives the caption Command1 and
            // leaves the other three unset. A key with no property lines is rejected.
            const string key = "#B\nbutton|exam.mdb|2|命令按钮错|1|学生信息|确定按钮\nCaption=确定\nVisible=True\nEnabled=False\nPicture=退出.bmp\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Contains("[CheckButton]命令按钮错！", Exam.Log());
            Assert.Equal(0f, Exam.Score(Good(), "#B\nbutton|exam.mdb|2|命令按钮错|1|学生信息|确定按钮\n#E\n"));
            Assert.Contains("[CheckButton]约定的行数不符合要求", Exam.Log());
        }

        [Fact]
        public void ConPosition()
        {
            // Left and Top must both match, and Wrong() moves Left to 100. Dropping the 0 field
            // leaves the first line short.
            const string key = "#B\nconposition|exam.mdb|2|按钮位置错|1|学生信息|0|确定按钮\nLeft=567\nTop=1134\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Contains("[CheckPosition]按钮位置错！", Exam.Log());
            Assert.Equal(0f, Exam.Score(Good(), "#B\nconposition|exam.mdb|2|按钮位置错|1|学生信息|确定按钮\nLeft=567\n#E\n"));
            Assert.Contains("[CheckPosition]约定第一行项数不符合要求", Exam.Log());
        }

        [Fact]
        public void FormPropertyReadsEveryKey()
        {
            // Each letter is paired by its value with one property set in Meta; for example T is
            // the caption and P is the picture path. AA=0 matches AllowAdditions False, so 0 is
            // accepted for false.
            string[] rows =
            {
                "T=学生基本信息", "D=学生", "N=False", "S=0", "B=1", "C=False", "R=False", "AA=0", "AD=False", "AE=True",
                "AF=False", "F=[性别]=\"男\"", "CB=False", "CP=True", "P=C:\\考生\\背景.bmp", "L=False"
            };
            string key = "";
            foreach (string row in rows)
            {
                // Every row becomes its own block, and its message is the letter followed by 错.
                key += "#B\nformproperty|exam.mdb|1|" + row.Split('=')[0] + "错|学生信息\n" + row + "\n#E\n";
            }
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            // The form 学生窗体 does not exist, so the check logs an error and scores 0.
            Assert.Equal(0f, Exam.Score(Good(), "#B\nformproperty|exam.mdb|2|窗体属性错|学生窗体\nT=学生基本信息\n#E\n"));
            Assert.Contains("[FormProperty]检测窗体属性错误！", Exam.Log());
        }

        [Fact]
        public void FormPropertyFailsOnAWrongValueAfterARightOne()
        {
            // The right caption does not save a later wrong line, so every line must hold.
            Assert.Equal(0f, Exam.Score(Good(), "#B\nformproperty|exam.mdb|2|窗体属性错|学生信息\nT=学生基本信息\nN=True\n#E\n"));
        }

        [Fact]
        public void MacroName()
        {
            // Present, and `false`: a macro that must not be there.
            const string key = "#B\nmacroname|exam.mdb|1|宏名错|自动运行\n#E\n#B\nmacroname|exam.mdb|1|宏1未删除|宏1|false\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Contains("[CheckMacroName]宏设置错误,宏1未删除！", Exam.Log());
            Assert.Equal(0f, Exam.Score(Good(), "#B\nmacroname|exam.mdb|1|宏名错\n#E\n"));
            Assert.Contains("[CheckMacroName]约定第一行项数不符合要求", Exam.Log());
        }
    }
}
