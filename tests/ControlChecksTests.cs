// The checks on the controls of forms and reports (label, conother, textbox, conevent, confont,
// conborder, combobox, checkbox), on a report's own settings (reportset) and on form modules
// (coneventcode, checkprogfill), each through Access automation on a stand-in database the test makes.
using Xunit;

namespace MileBex.Tests
{
    /// <summary>
    /// Each fact scores one key against Good() and expects 10, then against Wrong() and expects 0.
    /// Wrong() keeps the form, report, control and module names but changes or drops the values.
    /// Most facts then score a malformed or mismatched key on Good(), expecting 0 and a given
    /// message in Exam.Log().
    /// </summary>
    public class ControlChecksTests
    {
        /// <summary>
        /// Both Good() and Wrong() put this table ahead of their Meta rows. In Good(), the form's
        /// 姓名 text box and 党员 check box are bound to the 姓名 and 党员 columns.
        /// </summary>
        private const string Schema =
            "CREATE TABLE 学生 (学号 TEXT(10) PRIMARY KEY, 姓名 TEXT(20), 性别 TEXT(1), 班级 TEXT(10), 党员 BIT);\n" +
            "INSERT INTO 学生 VALUES ('001', '张三', '男', '一班', 1), ('002', '李四', '女', '二班', 0);\n";

        // 模块1 comes before the form's module; the click event and DoCmd.Close are only in the form's.
        private const string FormCode =
            "Option Compare Database\r\n\r\nPrivate Sub 确定_Click()\r\n    '**********\r\n    me.姓名 = \"张三\"\r\n    '**********\r\n" +
            "    If Me.党员 Then\r\n    '**********\r\n        MsgBox \"党员：\" & Me.姓名\r\n        DoCmd.Close\r\n    '**********\r\n    End If\r\nEnd Sub\r\n";

        private static string Good()
        {
            // A Meta row reads object kind|object name|part kind|part name|property|value, with
            // the part items left empty for a setting of the form or report itself. The report's
            // GroupLevel rows count from 0: first 班级 with a header and a footer, then =[学号] with
            // SortOrder True, which the reportset facts rely on.
            return Exam.Folder(Schema + Exam.Meta(
                "Form|学生信息|||Caption|学生信息",
                "Form|学生信息|Control|标题标签|ControlType|100",
                "Form|学生信息|Control|标题标签|Section|1",
                "Form|学生信息|Control|标题标签|Caption|学生基本信息",
                "Form|学生信息|Control|标题标签|HyperlinkAddress|http://www.edu.cn",
                "Form|学生信息|Control|标题标签|FontSize|16",
                "Form|学生信息|Control|标题标签|Vertical|True",
                "Form|学生信息|Control|标题标签|BackStyle|0",
                "Form|学生信息|Control|姓名|ControlType|109",
                "Form|学生信息|Control|姓名|ControlSource|姓名",
                "Form|学生信息|Control|姓名|StatusBarText|请输入姓名",
                "Form|学生信息|Control|姓名|ControlTipText|学生的姓名",
                "Form|学生信息|Control|姓名|TabIndex|1",
                "Form|学生信息|Control|姓名|DefaultValue|=\"张三\"",
                "Form|学生信息|Control|姓名|CanGrow|True",
                "Form|学生信息|Control|姓名|CanShrink|False",
                "Form|学生信息|Control|姓名|ScrollBars|2",
                "Form|学生信息|Control|姓名|EnterKeyBehavior|True",
                "Form|学生信息|Control|姓名|FontName|楷体",
                "Form|学生信息|Control|姓名|FontWeight|700",
                "Form|学生信息|Control|姓名|FontItalic|True",
                "Form|学生信息|Control|姓名|FontUnderline|True",
                "Form|学生信息|Control|姓名|SpecialEffect|2",
                "Form|学生信息|Control|姓名|BorderStyle|1",
                "Form|学生信息|Control|姓名|BorderColor|255",
                "Form|学生信息|Control|性别|ControlType|111",
                "Form|学生信息|Control|性别|RowSource|\"男\";\"女\"",
                "Form|学生信息|Control|性别|ColumnCount|1",
                "Form|学生信息|Control|性别|ColumnHeads|True",
                "Form|学生信息|Control|性别|IsHyperlink|True",
                "Form|学生信息|Control|党员|ControlType|106",
                "Form|学生信息|Control|党员|ControlSource|党员",
                "Form|学生信息|Control|确定|ControlType|104",
                "Form|学生信息|Control|确定|OnClick|[事件过程]",
                "Form|学生信息|Control|确定|OnDblClick|宏1",
                "Report|学生报表|||Caption|学生名单",
                "Report|学生报表|||RecordSource|学生",
                "Report|学生报表|||PageHeader|0",
                "Report|学生报表|||GridX|24",
                "Report|学生报表|GroupLevel|0|ControlSource|班级",
                "Report|学生报表|GroupLevel|0|GroupOn|0",
                "Report|学生报表|GroupLevel|0|GroupHeader|True",
                "Report|学生报表|GroupLevel|0|GroupFooter|True",
                "Report|学生报表|GroupLevel|1|ControlSource|=[学号]",
                "Report|学生报表|GroupLevel|1|SortOrder|True",
                "Report|学生报表|Control|报表标题|ControlType|100",
                "Report|学生报表|Control|报表标题|Section|1",
                "Report|学生报表|Control|报表标题|FontName|黑体",
                "Report|学生报表|Control|报表标题|FontSize|18",
                "Module|模块1|||Code|Option Compare Database\r\nPublic Sub 问候()\r\n    MsgBox \"你好\"\r\nEnd Sub\r\n",
                "Module|Form_学生信息|||Code|" + FormCode));
        }

        /// <summary>The same names, but without the work the keys ask for.</summary>
        private static string Wrong()
        {
            // Differences from Good(): 标题标签 links elsewhere; 姓名 has a shortened tip, CanGrow
            // False, SpecialEffect 0 and no border rows; 性别 is no hyperlink; 党员 binds 团员; 确定 runs
            // 宏2 with no double-click. Group level 0 has no footer, 模块1 holds a 确定_Click with only
            // DoCmd.Close, and the form's own module renames its handler to Form_Load, assigns
            // another name and drops the "党员：" text from the MsgBox.
            return Exam.Folder(Schema + Exam.Meta(
                "Form|学生信息|Control|标题标签|ControlType|100",
                "Form|学生信息|Control|标题标签|Caption|学生基本信息",
                "Form|学生信息|Control|标题标签|HyperlinkAddress|http://www.abc.com",
                "Form|学生信息|Control|姓名|ControlType|109",
                "Form|学生信息|Control|姓名|StatusBarText|请输入姓名",
                "Form|学生信息|Control|姓名|ControlTipText|姓名",
                "Form|学生信息|Control|姓名|CanGrow|False",
                "Form|学生信息|Control|姓名|FontName|宋体",
                "Form|学生信息|Control|姓名|SpecialEffect|0",
                "Form|学生信息|Control|性别|ControlType|111",
                "Form|学生信息|Control|性别|RowSource|\"男\";\"女\"",
                "Form|学生信息|Control|性别|ColumnCount|1",
                "Form|学生信息|Control|性别|ColumnHeads|True",
                "Form|学生信息|Control|性别|IsHyperlink|False",
                "Form|学生信息|Control|党员|ControlType|106",
                "Form|学生信息|Control|党员|ControlSource|团员",
                "Form|学生信息|Control|确定|ControlType|104",
                "Form|学生信息|Control|确定|OnClick|宏2",
                "Report|学生报表|||Caption|学生",
                "Report|学生报表|GroupLevel|0|ControlSource|班级",
                "Report|学生报表|GroupLevel|0|GroupHeader|True",
                "Report|学生报表|GroupLevel|0|GroupFooter|False",
                "Report|学生报表|GroupLevel|1|ControlSource|=[学号]",
                "Report|学生报表|Control|报表标题|ControlType|100",
                "Report|学生报表|Control|报表标题|FontName|宋体",
                "Module|模块1|||Code|Public Sub 确定_Click()\r\n    DoCmd.Close\r\nEnd Sub\r\n",
                "Module|Form_学生信息|||Code|" + FormCode.Replace("确定_Click", "Form_Load").Replace("\"张三\"", "\"李四\"").Replace("\"党员：\" & ", "")));
        }

        [Fact]
        public void LabelWithAUrlKey()
        {
            // Good() stores Vertical as True while the key asks for vertical=1, so the 10 depends
            // on 1 and True counting as equal. Wrong() has another HyperlinkAddress and no
            // FontSize, Vertical or BackStyle rows.
            const string key = "#B\nlabel|exam.mdb|2|标签错|1|学生信息|标题标签\ncaption=学生基本信息\nURL=http://www.edu.cn\nfontsize=16\nvertical=1\nbackstyle=0\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            // On a form the control must be a label (ControlType 100).
            Assert.Equal(0f, Exam.Score(Good(), "#B\nlabel|exam.mdb|2|标签错|1|学生信息|姓名\ncaption=学生基本信息\n#E\n"));
            // 姓名 is on the form but is a text box (109), so the label check finds no control and
            // logs the name the key gave.
            Assert.Contains("约定[ label ]命令要评分的窗体或报表上找不到要评的控件\r\n题面要求操作：控件名称为姓名", Exam.Log());
            // Only part of the address, and no sub-address at all.
            string part = Exam.Folder(Schema + Exam.Meta("Form|学生信息|Control|标题标签|ControlType|100", "Form|学生信息|Control|标题标签|HyperlinkAddress|http://www.edu"));
            Assert.Equal(0f, Exam.Score(part, "#B\nlabel|exam.mdb|2|标签错|1|学生信息|标题标签\nURL=http://www.edu.cn\n#E\n"));
            Assert.Equal(0f, Exam.Score(Good(), "#B\nlabel|exam.mdb|2|标签错|1|学生信息|标题标签\nSUBURL=学生信息\n#E\n"));
        }

        [Fact]
        public void ConOtherWithAContipTextKey()
        {
            // Wrong() fails on contiptext, storing 姓名 instead of 学生的姓名, and has no TabIndex or
            // DefaultValue rows. The d entry stands against Good()'s DefaultValue of ="张三".
            const string key = "#B\nconother|exam.mdb|2|其他属性错|1|学生信息|姓名\nstatusbar=请输入姓名\ncontiptext=学生的姓名\ntabindex=1\nd=\"张三\"\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            // 学生窗体 names no form or report in the Meta rows, so the check stops before looking for
            // any control and logs the missing object.
            Assert.Equal(0f, Exam.Score(Good(), "#B\nconother|exam.mdb|2|其他属性错|1|学生窗体|姓名\ncontiptext=学生的姓名\n#E\n"));
            Assert.Contains("约定[ conother ]命令找不到要评分的窗体或报表\r\n题面要求操作：窗体或报表名称为学生窗体", Exam.Log());
        }

        [Fact]
        public void TextBoxCanGrowOneAgainstTrue()
        {
            // cangrow=1 and canshrink=0 stand against the stored True and False, and the source
            // entry =[姓名];学生姓名 stands against a ControlSource of plain 姓名. Wrong() has CanGrow
            // False and none of the other rows.
            const string key = "#B\ntextbox|exam.mdb|2|文本框错|1|学生信息|姓名\ncangrow=1\ncanshrink=0\nscrollbar=2\nenterkey=True\nsource==[姓名];学生姓名\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            // An unknown key fails the rule, after a good one.
            Assert.Equal(0f, Exam.Score(Good(), "#B\ntextbox|exam.mdb|2|文本框错|1|学生信息|姓名\ncangrow=1\nlinespace=20\n#E\n"));
            // The message quotes the unknown entry's value, 20, and not its name.
            Assert.Contains("约定[ textbox ]命令20有误", Exam.Log());
        }

        [Fact]
        public void ConEvent()
        {
            // The eighth item, 104, repeats 确定's ControlType in Good(). Wrong() sends OnClick to
            // 宏2 and has no OnDblClick row.
            const string key = "#B\nconevent|exam.mdb|2|事件错|1|学生信息|确定|104\nonclick=[事件过程]\nondblclick=宏1\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Equal(0f, Exam.Score(Good(), "#B\nconevent|exam.mdb|2|事件错|1|学生信息|确定\nonclick=[事件过程]\n#E\n"));
            // With the type item dropped, the header is rejected on its item count before any
            // event is compared.
            Assert.Contains("约定[ conevent ]命令项数不符合要求，该约定应该包含7项,而实际则包含[3]项", Exam.Log());
        }

        [Fact]
        public void ConFontOnAFormAndAReport()
        {
            // The first block reads a form control (fifth item 1) and the second a report control
            // (fifth item 2). underline=1 stands against FontUnderline True, and Wrong() sets 宋体
            // on both controls.
            const string key = "#B\nconfont|exam.mdb|2|字体错|1|学生信息|姓名\nfontname=楷体\nfontweight=700\nfontitalic=True\nunderline=1\n#E\n" +
                               "#B\nconfont|exam.mdb|2|报表字体错|2|学生报表|报表标题\nfontname=黑体\nfontsize=18\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Equal(0f, Exam.Score(Good(), "#B\nconfont|exam.mdb|2|报表字体错|2|学生报表|标题\nfontname=黑体\n#E\n"));
            // The report's label is named 报表标题, so 标题 is not found.
            Assert.Contains("约定[ confont ]命令要评分的窗体或报表上找不到要评的控件\r\n题面要求操作：控件名称为标题", Exam.Log());
        }

        [Fact]
        public void ConBorder()
        {
            const string key = "#B\nconborder|exam.mdb|2|边框错|1|学生信息|姓名\nspecialeffect=2\nborderstyle=1\nbordercolor=255\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Equal(0f, Exam.Score(Good(), "#B\nconborder|exam.mdb|2|边框错|1|学生信息\nspecialeffect=2\n#E\n"));
            // The header lacks the control name, so it fails on the item count.
            Assert.Contains("约定[ conborder ]命令项数不符合要求，该约定应该包含7项,而实际则包含[2]项", Exam.Log());
        }

        [Fact]
        public void ReportSet()
        {
            // The first block's CAPTION, PAGEHEADER, GRIDX and RecordSource match the report's own
            // rows, and GROUPON=班级 matches its level 0. The second block's ORDERBY=班级,学号 DESC
            // walks levels 0 and 1, where 学号 is =[学号] with SortOrder True. Wrong() has the caption
            // 学生, no footer on level 0 and no sort order.
            const string key = "#B\nreportset|exam.mdb|2|报表设置错|学生报表|0|1|1\nCAPTION=学生名单\nPAGEHEADER=0\nGRIDX=24\nGROUPON=班级\nRecordSource=学生\n#E\n" +
                               "#B\nreportset|exam.mdb|2|报表排序错|学生报表\nORDERBY=班级,学号 DESC\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            // No group level on the field: the levels run out.
            Assert.Equal(0f, Exam.Score(Good(), "#B\nreportset|exam.mdb|2|报表设置错|学生报表|0|1|1\nGROUPON=专业\n#E\n"));
            // Reading a group level the report lacks still ends in a score of 0, with the error
            // text logged.
            Assert.Contains("异常错误：输入的表达式对 GroupLevel 属性的引用无效：报表 '学生报表' 没有第 2 个分组级别。", Exam.Log());
        }

        [Fact]
        public void ReportSetFailsWhenOnlyTheGroupFooterDiffers()
        {
            string good = Good();
            Assert.Equal(10f, Exam.Score(good, "#B\nreportset|exam.mdb|2|报表排序错|学生报表|0|1|1\nORDERBY=班级\n#E\n"));
            // Only the last header item turns from 1 to 0, and Good()'s level 0 has GroupFooter
            // True, so the same ORDERBY=班级 that scored 10 just above now scores 0.
            Assert.Equal(0f, Exam.Score(good, "#B\nreportset|exam.mdb|2|报表排序错|学生报表|0|1|0\nORDERBY=班级\n#E\n"));
            Assert.Equal(0f, Exam.Score(good, "#B\nreportset|exam.mdb|2|报表分组错|学生报表|0|1|0\nGROUPON=班级\n#E\n"));
            Assert.Contains("约定[ reportset ]命令报表排序依据设置错误\r\n题面要求操作：班级", Exam.Log());
            Assert.Contains("约定[ reportset ]命令报表分组依据设置错误\r\n题面要求操作：班级", Exam.Log());
        }

        [Fact]
        public void ComboBoxIsHyperlink()
        {
            // Wrong()'s 性别 differs from Good()'s only in IsHyperlink, so this 0 shows that
            // ishyperlink=1 is compared. The rowsource entry holds both 男;女 and the quoted "男";"女"
            // stored in Good().
            const string key = "#B\ncombobox|exam.mdb|2|组合框错|1|学生信息|性别|111\nrowsource=男;女|\"男\";\"女\"\ncolumncount=1\ncolumnheader=1\nishyperlink=1\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            // With a fourth item the control must be a combo box (111).
            Assert.Equal(0f, Exam.Score(Good(), "#B\ncombobox|exam.mdb|2|组合框错|1|学生信息|姓名|111\ncolumncount=1\n#E\n"));
            Assert.Contains("约定[ combobox ]命令要评分的窗体或报表上找不到要评的控件\r\n题面要求操作：控件名称为姓名", Exam.Log());
        }

        [Fact]
        public void CheckBox()
        {
            // Good() binds 党员 to the 党员 column, and Wrong() binds it to 团员.
            const string key = "#B\ncheckbox|exam.mdb|2|复选框错|1|学生信息|党员|106\nrowsource=是否党员|党员\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Equal(0f, Exam.Score(Good(), "#B\ncheckbox|exam.mdb|2|复选框错|1|学生信息|是否党员\nrowsource=党员\n#E\n"));
            // 是否党员 is not a control on the form; it appears only as text in the rowsource entry
            // above.
            Assert.Contains("约定[ checkbox ]命令要评分的窗体或报表上找不到要评的控件\r\n题面要求操作：控件名称为是否党员", Exam.Log());
        }

        [Fact]
        public void ConEventCodeSearchesOnlyTheFormsModuleWhenAnotherComesFirst()
        {
            // MsgBox and DoCmd.Close both sit in Good()'s 确定_Click, inside its If block.
            const string key = "#B\nconeventcode|exam.mdb|2|事件代码错|学生信息|确定_Click\nMsgBox\nDoCmd.Close\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            // The event is only in 模块1 there.
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            Assert.Contains("约定[ coneventcode ]命令，该约定要求编写确定_Click事件，实际该事件不存在", Exam.Log());
            // The form's handler calls neither DoCmd.OpenForm nor DoCmd.Quit, so the second line
            // fails even though MsgBox holds.
            Assert.Equal(0f, Exam.Score(Good(), "#B\nconeventcode|exam.mdb|2|事件代码错|学生信息|确定_Click\nMsgBox\nDoCmd.OpenForm;DoCmd.Quit\n#E\n"));
            Assert.Contains("约定[ coneventcode ]命令，事件代码编写有误", Exam.Log());
        }

        [Fact]
        public void CheckProgFillWithTheCaseItem()
        {
            // Each #F…#N pair frames one accepted text. In both blocks the third number after 学生信息
            // equals the count of those texts (2, then 1). The last number is the case item, which
            // lets Me.姓名 match the module's lower-case me.姓名. The second text spans two lines,
            // matching the MsgBox and DoCmd.Close between the second pair of marks.
            const string key = "#B\ncheckprogfill|exam.mdb|2|第1空错|学生信息|1|1|2|1\n#F\nMe!姓名 = \"张三\"\n#N\n#F\nMe.姓名 = \"张三\"\n#N\n#E\n" +
                               "#B\ncheckprogfill|exam.mdb|2|第2空错|学生信息|2|1|1|1\n#F\nMsgBox \"党员：\" & Me.姓名\nDoCmd.Close\n#N\n#E\n";
            Assert.Equal(10f, Exam.Score(Good(), key));
            // Wrong()'s module assigns another name and shows Me.姓名 without the "党员：" prefix, so
            // neither blank matches.
            Assert.Equal(0f, Exam.Score(Wrong(), key));
            // Without the case item the candidate's "me." does not match.
            Assert.Equal(0f, Exam.Score(Good(), "#B\ncheckprogfill|exam.mdb|2|第1空错|学生信息|1|1|1\n#F\nMe.姓名 = \"张三\"\n#N\n#E\n"));
            // The #N sits on the text line instead of on its own line, so the block is one line
            // short and the fact expects the line-count message.
            Assert.Equal(0f, Exam.Score(Good(), "#B\ncheckprogfill|exam.mdb|2|第1空错|学生信息|1|1|1|1\n#F\nMe.姓名 = \"张三\"#N\n#E\n"));
            Assert.Contains("约定[ checkprogfill ]命令行数不符合要求，该约定应该至少包含四行,而实际则包含[3]行", Exam.Log());
        }
    }
}
