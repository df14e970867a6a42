/*
 * Scores one answer against a marking script. The caller sets TestPath, GetTotalScore and AnsCont,
 * then calls ping, which parses the script, runs each rule through a checker, scales the earned
 * weight to GetTotalScore and returns it. The nested StaticAnalysisClass splits the script into
 * three kinds of rule: plain #B…#E rules outside any group, #MAX groups that earn the best result
 * among their members, and #AND groups that earn only when every member passes. CheckAppoint
 * validates each rule against the ConventType names before pingAll dispatches it by name to
 * CheckPing, CheckTableConstraint or FormOrRepCheckPing. Error texts of failed rules collect in
 * ShowErr, and after scoring ping tries to end every process named MSACCESS.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Reflection;
using System.ComponentModel;
using System.Diagnostics;

namespace MileBex
{
    /// <summary>
    /// Holds the inputs of one scoring run and the error text it builds up. The three inputs have
    /// setters only and are read straight from their fields by CommInfoAnalyz, so they must be set
    /// before ping is called.
    /// </summary>
    public class AccessPing
    {
        #region 定义变量
        /// <summary>
        /// Folder copied onto every rule before it is checked. CommInfoAnalyz strips one trailing
        /// backslash from it first.
        /// </summary>
        private String _TestPath;//读取窗体的路径
        /// <summary>
        /// Full mark of this question. The earned share of the rule weights is scaled to this
        /// value, so with no value set the result is 0.
        /// </summary>
        private float  _GetTotalScore;//该考核点总分
        /// <summary>
        /// Raw marking script that all three parsers read. Null or empty yields no rules and a
        /// score of 0.
        /// </summary>
        private String _AnsCont;//读取窗体的答案标记内容
        /// <summary>
        /// Starts empty and is only ever appended to, never cleared here, so calling ping twice on
        /// one instance keeps the first run's messages in front of the second's.
        /// </summary>
        private String _ShowErr = "";//输出错误信息
        #endregion

        //设置或取得值
        #region
        /// <summary>
        /// 设置
        /// </summary>
        public String TestPath
        {
            set
            {
                _TestPath = value;
            }
        }
        /// <summary>
        /// 设置
        /// </summary>
        public float GetTotalScore
        {
            set
            {
                _GetTotalScore = value;
            }
        }

        /// <summary>
        /// 设置
        /// </summary>
        public String AnsCont
        {
            set
            {
                _AnsCont = value;
            }
        }

        /// <summary>
        /// CRLF-separated ErrInfo texts of the rules and groups that earned nothing in the last
        /// run, empty when every rule passed.
        /// </summary>
        public String ShowErr
        {
            get
            {
                return _ShowErr;
            }
        }
        #endregion
        //构造方法
        #region 构造方法
        /// <summary>
        /// 构造方法
        /// </summary>
        public AccessPing(){}
        #endregion

        //外部执行代码
        #region
        /// <summary>
        /// 考核运行方法（主方法）
        /// </summary>
        /// <returns>得分</returns>
        public float ping()
        {
            // Logged before scoring so the log shows which build produced the result that follows.
            Loger.LogNote("程序版本：" + Assembly.GetExecutingAssembly().GetName().Version + "\r\n");//记录日志信息
            // Does all parsing, checking and scaling. On any exception inside it the returned
            // value is 0.
            float result = this.CommInfoAnalyz();//获取得到考核结果
            // Only failures are logged; a fully passing answer writes no error block.
            if (_ShowErr != "")
            {
                Loger.LogNote(_ShowErr);//显示没有得到分数原因，写入日志文件中
            }
            // Runs after scoring so no checker is still using Access when it is closed. It closes
            // every process named MSACCESS on the machine, not only ones this run may have opened.
            CloseProcess();
            
            return result;//返回结果

        }
        #endregion
      
        //具体内部实现
        #region

        /// <summary>
        /// 分析所有考核点方法
        /// </summary>
        /// <returns></returns>
        private float CommInfoAnalyz()
        {
            // Reused for the plain rule list and, in the later phases, for each group taken out of
            // wyAndOrLst.
            List<WyAccessCom> wyCommonLst = null;//定义实体类列表
            ArrayList wyAndOrLst = null;//定义实体类列表作成的数组类型
            float getValue = 0;//考核最终得到的分数
            // Sum of weights earned across all three phases. It is the numerator of the final
            // ratio.
            int getAllTotalScores = 0; //该生实际获得的总分
            // Sum of weights that could be earned, the denominator of the final ratio. In #MAX
            // groups it depends on the outcome, see below.
            int totalScores = 0; //满分标记 
            // Shared by all three phases. It is a running sum in the plain phase but a per-rule
            // value in the group phases, hence the resets at the start of each phase.
            int formulaScore = 0; //单个公式
            List<int> iValueLst;//用于检测eMax和ifOr公式
            // Per-rule result in the plain phase, kept apart from the running sum in formulaScore.
            int formulaValue = 0;//检测10个检测点得分的临时变量

            //考生的key，AnsCont答案命令集

            //需要检测后的目录
            if (!String.IsNullOrEmpty(_TestPath))
            {
                // Removes a single trailing backslash, so "D:\work\" becomes "D:\work". A path
                // ending in two backslashes keeps one.
                if (_TestPath.Substring((_TestPath.Length - 1), 1) == "\\")
                {
                    _TestPath = _TestPath.Substring(0, (_TestPath.Length - 1));
                }
            }

            // Any exception, such as a non-numeric weight in the script or a failure inside a
            // checker, skips all remaining rules and phases and leaves getValue at 0.
            try
            {
                #region
                //检测返回的集合
                wyCommonLst = StaticAnalysisClass.SingleManage(_AnsCont);
                // Plain phase: each rule outside any group adds its own check result to the earned
                // sum.
                if (wyCommonLst != null && wyCommonLst.Count > 0)
                {
                    foreach (WyAccessCom wyCommon in wyCommonLst)
                    {
                        // Reset per rule so a skipped rule cannot inherit the previous rule's
                        // result in the test below.
                        formulaValue = 0;
                        // Checks with a name that is not in ConventType, or with a weight of zero,
                        // are skipped and score 0. Their weight is still added to totalScores.
                        if (StaticAnalysisClass.CheckAppoint(wyCommon.ConventionName, wyCommon.QValue))//对单条语句检测
                        {
                            // Rules are parsed without a path, so it must be set here before
                            // pingAll runs.
                            wyCommon.TestPath = _TestPath;
                            formulaValue = pingAll(wyCommon);//分开检测
                            formulaScore += formulaValue;//临时分数
                        }

                        // Checkers return an int and anything below 1 counts as a failure. Skipped
                        // rules land here too and contribute their ErrInfo.
                        if (formulaValue < 1)
                        {
                            _ShowErr += (wyCommon.ErrInfo + "\r\n");//记录错误信息
                        }
                        totalScores += wyCommon.QValue;//记录该检测点总分值
                    }
                    // Added once after the loop because formulaScore already holds the running sum
                    // of this phase.
                    getAllTotalScores += formulaScore;//总分值                    
                }
                #endregion

                #region
                // From here formulaScore holds one rule's result at a time.
                formulaScore = 0;
                // #MAX phase: each element is one group's list of rules, and a group earns only
                // its single best result.
                wyAndOrLst = StaticAnalysisClass.MaxSingleManage(_AnsCont);//显示保存实体类数组
                if (wyAndOrLst != null && wyAndOrLst.Count > 0)
                {
                    foreach (Object obj in wyAndOrLst)
                    {
                        wyCommonLst = (obj as List<WyAccessCom>);//以列表形式显示的Max法实体
                        // Collects results of the rules that were actually run. Skipped rules are
                        // not added, so they cannot lower or raise the maximum.
                        iValueLst = new List<int>();

                        // Ends as the weight of the last rule in the group. It is the possible
                        // score charged when the whole group fails.
                        int qvalue = 0;
                        // Failure texts are held back and reported only if the whole group earns
                        // nothing, so a group with one passing rule logs no errors.
                        string showInfo = string.Empty;
                        foreach (WyAccessCom wyCommon in wyCommonLst)
                        {
                            // Reset per rule so a skipped rule reads as 0 in the failure test.
                            formulaScore = 0;
                            if (StaticAnalysisClass.CheckAppoint(wyCommon.ConventionName, wyCommon.QValue))//对单条语句检测
                            {
                                wyCommon.TestPath = _TestPath;
                                formulaScore = pingAll(wyCommon);//分开检测
                                iValueLst.Add(formulaScore);
                            }

                            if (formulaScore < 1)
                            {
                                showInfo += (wyCommon.ErrInfo + "\r\n");//记录错误信息
                            }
                            // Overwritten on every rule, so only the last rule's weight survives
                            // the loop.
                            qvalue = wyCommon.QValue;//记录该检测点总分值
                        }
                        ////权值
                        int maxQValue = 0;//较大的值，表示取大值
                        // Starts from 0, so an empty group or one where every result is 0 or less
                        // yields 0.
                        foreach (int iValue in iValueLst)
                        {
                            if (iValue > maxQValue)
                            {
                                maxQValue = iValue;
                            }
                        }

                        // Weights 2 and 3 with results 0 and 3 give max 3, earned +3 and possible
                        // +3. Both failing gives earned +0 and possible +3, the last rule's
                        // weight. Results 2 and 0 give earned +2 and possible +2.
                        getAllTotalScores += maxQValue;
                        // The possible score of a passing group equals what it earned, so any
                        // passing member counts as full marks for the group in the final ratio.
                        if (maxQValue == 0)
                        {
                            this._ShowErr += showInfo;
                            totalScores += qvalue;//记录该检测点总分值
                        }
                        else
                        {
                            totalScores += maxQValue;//记录该检测点总分值
                        }
                    }
                }
                #endregion

                #region
                formulaScore = 0;
                // #AND phase: a group earns its weight only when every member rule passes.
                wyAndOrLst = StaticAnalysisClass.AndSingleManage(_AnsCont);//显示保存实体类数组
                if (wyAndOrLst != null && wyAndOrLst.Count > 0)
                {
                    foreach (Object obj in wyAndOrLst)
                    {
                        wyCommonLst = (obj as List<WyAccessCom>);//以列表形式显示的And法实体
                        // Gets one entry per rule, including rules that were skipped, so the
                        // all-pass test sees every member.
                        iValueLst = new List<int>();

                        // Ends as the last rule's weight, which is what the whole group is worth.
                        int qvalue = 0;
                        foreach (WyAccessCom wyCommon in wyCommonLst)
                        {
                            // A rule that cannot run scores 0 and so fails the group.
                            formulaScore = 0;
                            if (StaticAnalysisClass.CheckAppoint(wyCommon.ConventionName, wyCommon.QValue))//对单条语句检测
                            {
                                wyCommon.TestPath = _TestPath;
                                formulaScore = pingAll(wyCommon);//分开检测
                            }
                            iValueLst.Add(formulaScore);//记录

                            if (formulaScore < 1)
                            {
                                // Unlike the #MAX phase, each failing member's text goes straight
                                // into _ShowErr, even when other members passed.
                                this._ShowErr += (wyCommon.ErrInfo + "\r\n");//记录错误信息
                            }
                            // Overwritten per rule, so the group's value is the last rule's weight
                            // and not the sum. Weights 1, 1 and 2 make the group worth 2.
                            qvalue = wyCommon.QValue;//记录该检测点总分值
                        }

                        ////判断是否全对
                        bool allPassed = true;
                        // An empty group leaves allPassed true, but qvalue is then 0, so it adds
                        // nothing to either total.
                        foreach (int iTemp in iValueLst)
                        {
                            if (iTemp < 1)
                            {
                                allPassed = false;
                            }
                        }
                        if (allPassed)
                        {
                            // All members passed, so the group earns its value once.
                            getAllTotalScores += qvalue;
                        }

                        // Charged whether or not the group passed, so a failed group lowers the
                        // ratio.
                        totalScores += qvalue;//记录该检测点总分值
                    }
                }
                #endregion
                // No rules, or only zero-weight rules outside the #MAX failure path, leave
                // totalScores at 0. The guard then keeps the result at 0 instead of dividing by
                // zero.
                if (totalScores != 0)
                {
                    // _GetTotalScore is a float, so the division is not truncated. Full mark 10,
                    // possible 4 and earned 3 give 10 / 4 * 3 = 7.5.
                    getValue = ((this._GetTotalScore / totalScores) * getAllTotalScores);
                }

            }
            catch (Exception er)
            {
                //错误信息
                Loger.LogErr("异常信息：" + er.Message + "\r\n");//显示没有得到分数原因，写入日志文件中
            }


            // getValue is only assigned by the last statement in the try, so any exception returns
            // 0.
            return getValue;
        }
        
        /// <summary>
        /// 针对某一检测点检测
        /// </summary>
        /// <returns>是否检测成功</returns>
        private int pingAll(WyAccessCom wycom)//外部存储过程调取
        {

            // New checker objects per rule, so no checker state carries from one rule to the next.
            CheckPing cping = new CheckPing();
            CheckTableConstraint cTableConstraint = new CheckTableConstraint();
            // Lowercased to match the all-lowercase case labels. A null ConventionName would
            // already have thrown in CheckAppoint.
            switch (wycom.ConventionName.ToLower())
            {
                // Each case hands the whole rule object to its checker and returns that checker's
                // int. Callers treat 1 or more as a pass.
                case "formname":
                    return cping.CheckFormName(wycom);//检测表单的名称是否正确

                case "button":
                    return cping.CheckButton(wycom);//检测命令按钮控件的属性设置是否正确

                case "conposition":
                    return cping.CheckPosition(wycom);//检查NAME属性为几个控件的位置是否正确.控件的左边，顶部等。

                case "formproperty":
                    return cTableConstraint.CheckFormProperty(wycom);//检测窗体的属性
                case "label":
                    // FormOrRepCheckPing is created fresh for each case that uses it rather than
                    // shared like cping.
                    return new FormOrRepCheckPing().CheckLabel(wycom);
                case "conother":
                    return new FormOrRepCheckPing().CheckConOther(wycom);
                case "textbox":
                    return new FormOrRepCheckPing().CheckTextBox(wycom);
                case "conevent":
                    return new FormOrRepCheckPing().CheckConEvent(wycom);
                case "confont":
                    return new FormOrRepCheckPing().CheckConFont(wycom);
                case "reportset":
                    return new FormOrRepCheckPing().CheckReportSet(wycom);
                case "conborder":
                    return new FormOrRepCheckPing().CheckConBorder(wycom);
                case "coneventcode":
                    return new FormOrRepCheckPing().CheckConEventCode(wycom);
                case "macroname":
                    return cping.CheckMacroName(wycom);//检测宏名称是否正确      

                case "combobox":
                    return new FormOrRepCheckPing().CheckComboBox(wycom);
                case "checkprogfill":
                    return new FormOrRepCheckPing().CheckProgFill(wycom);//判断VBA中写入了某段正确的程序代码。
                case "checkbox":
                    return new FormOrRepCheckPing().CheckCheckbox(wycom);//检测复选框答案
                case "queryname":
                    return cping.CheckQueryName(wycom);//检测查询名称是否正确
                case "querytype":
                    return cping.CheckQueryType(wycom);//检测查询类型是否已命令的方式设置。
                case "checkquerydefacc":
                    return cping.CheckQueryDefAcc(wycom);//检测查询表中的结构是否正确。
                case "queryresult":
                    return cping.CheckQueryResult(wycom);//检测查询执行的结果是否我们所要求的。
                case "queryparameter":
                    return cping.CheckQueryPar(wycom);//检测查询的参数，因为参数可能会设置很多问题，这里考虑多个参数的情况
                case "queryrule":
                    return cping.CheckQueryRule(wycom);//检测查询设置的准则是否正确。

                case "checkfile":
                    return cping.CheckExistFile(wycom);//检测指定文件是否存在
                case "reportname":
                    return cping.CheckReportName(wycom);//检测报表的名称
                case "reporttype":
                    return cping.CheckReportType(wycom);//检测报表类型
                case "formbutton":
                    return cping.CheckFormButton(wycom);//检测窗体的最大化按钮和最小化是否显示
                case "checktype":
                    return cping.CheckCtlType(wycom);//检测控件类型
                case "fieldproperty":
                    return cping.Acc_Checkfieldrule(wycom);//检测字段的有效性规则
                case "checkprimaryacc":
                    return cTableConstraint.Acc_CheckPrimary(wycom);//检测数据表的是否设置了主键
                case "checktabledefacc":
                    return cTableConstraint.Acc_TableDefAcc(wycom);//查看数据表的结构
                case "checkindexacc":
                    return cTableConstraint.Acc_CheckIndex(wycom);//判断表的索引
                case "checkrelationacc":
                    return cTableConstraint.Acc_VB_CheckRelation(wycom);//检测关系是否设置正确
                case "checkdbdefacc":
                    return cTableConstraint.Acc_CheckDataBase(wycom);//检测库的结构
                case "checktabledefdel":
                    return cTableConstraint.Acc_TableDefDel(wycom);//检测是否已经删除某一个特定的字段
                case "checkfieldacc":
                    return cTableConstraint.Acc_CheckField(wycom);//检测表中的记录
                case "checktbval":
                    return cTableConstraint.Acc_CheckTableValidation(wycom);//检测表的有效性规则
                case "tableattr":
                    return cTableConstraint.Acc_TableAttr(wycom);//判断表的属性
                case "fieldsetattr":
                    return cTableConstraint.Acc_CheckFieldSetAttr(wycom);//检测某几个字段的属性
                case "queryorder":
                    return cTableConstraint.CheckQueryOrder(wycom);//检测查询的排序
                case "querynewtable":
                    return cping.CheckQueryNewTable(wycom);//检测查询是生成查询情况
                case "checkoption":
                    return cping.CheckOption(wycom);//判断窗体中的控件
                // Names that CheckAppoint accepts but that have no case here end up returning 0.
                default:
                    return 0;

            }

        }
        #endregion

        //关闭开启的进程
        #region
        /// <summary>
        /// 关闭开启的进程
        /// </summary>
        private void CloseProcess()//结束进程
        {
            // Takes a snapshot of all processes on the machine; a process may exit before it is
            // looked at.
            Process[] processes = System.Diagnostics.Process.GetProcesses();
            foreach (Process pro in processes)
            {
                // Reading the name or killing can throw, for example for a process that has exited
                // or one this account may not end. The empty catch moves on to the next process so
                // one failure does not stop the rest.
                try
                {
                    // ProcessName holds no file extension, so this matches the executable
                    // MSACCESS.exe.
                    if (pro.ProcessName == "MSACCESS")
                    {
                        pro.Kill();
                    }
                }
                catch
                {
                }
            }
        }
        #endregion

        
        //静态的基本信息分析类
        #region
        /// <summary>
        /// 静态的基本信息分析类
        /// </summary>
        private sealed class StaticAnalysisClass
        {
            /// <summary>
            /// 定义约定类的类型
            /// </summary>
            public enum ConventType
            {            
                /// <summary>
                /// 检测主键
                /// </summary>
                [Description("检测主键")]
                checkprimaryacc,

                /// <summary>
                /// 判断表结构是否正确，也可以判断链接表和导入表
                ///</summary>
                [Description("判断表结构是否正确，也可以判断链接表和导入表")]
                checktabledefacc,

                /// <summary>
                /// 判断表中记录是否正确（包含查询表）
                /// </summary>
                [Description("判断表中记录是否正确（包含查询表）")]
                checkfieldacc,

                /// <summary>
                /// 检测字段属性，包括规则，默认值等。
                ///</summary>
                [Description("检测字段属性，包括规则，默认值等。")]
                fieldproperty,

                /// <summary>
                /// 判断库结构是否正确
                ///</summary>
                [Description("判断库结构是否正确")]
                checkdbdefacc,

                /// <summary>
                /// 判断表中字段是否已经被删除
                ///</summary>
                [Description("判断表中字段是否已经被删除")]
                checktabledefdel,

                /// <summary>
                /// 判断字段的属性
                ///</summary>
                [Description("判断字段的属性")]
                fieldsetattr,

                /// <summary>
                /// 检测关联
                ///</summary>
                [Description("检测关联")]
                checkrelationacc,

                /// <summary>
                /// 判断表的属性
                ///</summary>
                [Description("判断表的属性")]
                tableattr,

                /// <summary>
                /// 检测索引
                ///</summary>
                [Description("检测索引")]
                checkindexacc,

                /// <summary>
                /// 检测表中有效性规则
                ///</summary>
                [Description("检测表中有效性规则")]
                checktbval,

                /// <summary>
                /// 检测查询的名称
                ///</summary>
                [Description("检测查询的名称")]
                queryname,

                /// <summary>
                /// 检测查询的类型
                ///</summary>
                [Description("检测查询的类型")]
                querytype,

                /// <summary>
                /// 检测查询表字段
                ///</summary>
                [Description("检测查询表字段")]
                checkquerydefacc,

                /// <summary>
                /// 检测查询执行的结果
                ///</summary>
                [Description("检测查询执行的结果")]
                queryresult,

                /// <summary>
                /// 检测查询的参数，考虑多参数的情况
                ///</summary>
                [Description("检测查询的参数，考虑多参数的情况")]
                queryparameter,

                /// <summary>
                /// 检测查询的准则
                ///</summary>
                [Description("检测查询的准则")]
                queryrule,

                /// <summary>
                /// 检测窗体的名称
                ///</summary>
                [Description("检测窗体的名称")]
                formname,

                /// <summary>
                /// 检测命令按钮的属性
                ///</summary>
                [Description("检测命令按钮的属性")]
                button,

                /// <summary>
                /// 检测控件的位置
                ///</summary>
                [Description("检测控件的位置")]
                conposition,

                /// <summary>
                /// 检测窗体的属性
                ///</summary>
                [Description("检测窗体的属性")]
                formproperty,

                /// <summary>
                /// 检测窗体的标签属性
                ///</summary>
                [Description("检测窗体的标签属性")]
                label,

                /// <summary>
                /// 检测控件的其它属性
                ///</summary>
                [Description("检测控件的其它属性")]
                conother,

                /// <summary>
                /// 检测文本框的属性
                ///</summary>
                [Description("检测文本框的属性")]
                textbox,

                /// <summary>
                /// 检测检测控件的事件
                ///</summary>
                [Description("检测检测控件的事件")]
                conevent,

                /// <summary>
                /// 检测控件的字体设置
                ///</summary>
                [Description("检测控件的字体设置")]
                confont,

                /// <summary>
                /// 检测报表的一些基本属性的设置情况
                ///</summary>
                [Description("检测报表的一些基本属性的设置情况")]
                reportset,

                /// <summary>
                /// 检测控件的边框设置
                ///</summary>
                [Description("检测控件的边框设置")]
                conborder,

                /// <summary>
                /// 判断事件代码
                ///</summary>
                [Description("判断事件代码")]
                coneventcode,

                /// <summary>
                /// 检测宏或宏组的名称
                ///</summary>
                [Description("检测宏或宏组的名称")]
                macroname,

                /// <summary>
                /// 检测组合框的属性
                ///</summary>
                [Description("检测组合框的属性")]
                combobox,

                /// <summary>
                /// 判断VBA程序是否正确
                ///</summary>
                [Description("判断VBA程序是否正确")]
                checkprogfill,

                /// <summary>
                /// 判断文件内容是否正确
                ///</summary>
                [Description("判断文件内容是否正确")]
                checkfile,

                /// <summary>
                /// 检测报表的名称
                ///</summary>
                [Description("检测报表的名称")]
                reportname,

                /// <summary>
                /// 检测报表的类型
                ///</summary>
                [Description("检测报表的类型")]
                reporttype,

                /// <summary>
                /// 判断窗体最大化按钮和最小化按钮
                ///</summary>
                [Description("判断窗体最大化按钮和最小化按钮")]
                formbutton,

                /// <summary>
                /// 检测复选框的数据源
                ///</summary>
                [Description("检测复选框的数据源")]
                checkbox,

                /// <summary>
                /// 检测控件的类型
                ///</summary>
                [Description("检测控件的类型")]
                checkoption,

                /// <summary>
                /// 检测控件的类型
                ///</summary>
                [Description("检测控件的类型")]
                checktype,
                
                /// <summary>
                /// Apart from queryorder and querynewtable, these names pass the name check but have
                /// no handler in pingAll, so rules using them always score 0 while still counting
                /// toward the possible total.
                /// </summary>
                checktabledefadd, 
                checksortacc, 
                checkqueryresource, 
                checksqlacc, 
                queryorder, 
                querysql, 
                querynewtable, 
                queryappend, 
                formys, 
                formtype, 
                listbox, 
                constyle, 
                checkdeladd, 
                reportys, 
                macrogroup, 
                macroset, 
                macropar, 
                convisible, 
                primarykey, 
                checkoutfile, 
                checknumbers, 
                checkcontrol, 
                controls, 
                /// <summary>
                /// CheckAppoint compares these names against the lowercased rule name, so any
                /// member added here must be written all in lowercase or it can never match.
                /// </summary>
                queryrowcol,
            }

            /// <summary>
            /// 填充单类检测语句
            /// </summary>
            /// <param name="ansCont"></param>
            /// <returns></returns>
            public static List<WyAccessCom> SingleManage(String ansCont)
            {
                // Parses only the rules outside #MAX and #AND blocks: it cuts those blocks out
                // first, then turns each #B…#E block into one rule object.
                WyAccessCom wyCommon;//呈现实体类
                ArrayList moreList, resLst;//数组
                // Returned even when empty, so callers never get null from this method.
                List<WyAccessCom> WyCommonLst = new List<WyAccessCom>(); //定义实体类的列表，用于存储实体类对象
                //份单条分开处理

                if (!string.IsNullOrEmpty(ansCont))
                {
                    ////对一些标记甘去处理
                    foreach (Match mc in Regex.Matches(ansCont, "(?=(#MAX))[.\\s\\S]*?(?<=(#ENDMAX))", RegexOptions.IgnoreCase))
                    {
                        // The pattern starts at #MAX and ends just after #ENDMAX, so the whole
                        // block including both markers is removed. Every double CRLF in the whole
                        // text is also removed, not only the one near the block. The matches come
                        // from the original string, so reassigning ansCont does not disturb the
                        // loop.
                        ansCont = ansCont.Replace(mc.Value, "").Replace("\r\n\r\n", "");
                    }
                    // Same removal for #AND … #ENDAND blocks, so grouped rules are not scored a
                    // second time as plain rules.
                    foreach (Match mc in Regex.Matches(ansCont, "(?=(#AND))[.\\s\\S]*?(?<=(#ENDAND))", RegexOptions.IgnoreCase))
                    {
                        ansCont = ansCont.Replace(mc.Value, "").Replace("\r\n\r\n", "");
                    }

                    // Captures the text between #B and the next #E with both markers excluded. The
                    // match is case-insensitive and lazy, so each rule ends at the first #E after
                    // its #B.
                    foreach (Match mc in Regex.Matches(ansCont, "(?<=(#B))[.\\s\\S]*?(?=(#E))", RegexOptions.IgnoreCase))
                    {
                        wyCommon = new WyAccessCom();

                        // The text right after #B usually begins with CRLF, which gives an empty
                        // first element; the empty-line test below skips it.
                        string[] lines = Regex.Split(mc.Value, "\r\n", RegexOptions.IgnoreCase);
                        // Marks whether the first non-empty line, which is the rule header, has
                        // been read; every later line is a data row.
                        bool headerRead = false;//是否大于一条命令的约定，因为每条不一样。

                        // New lists for each rule, so no two rule objects share a MoreLst or
                        // RowLst.
                        moreList = new ArrayList();//重新实例化
                        resLst = new ArrayList();

                        if (lines.Length > 0)
                        {
                            for (int i = 0; i < lines.Length; i++)
                            {
                                if ((lines[i] != "") && (lines[i] != "\r\n"))
                                {
                                    if (headerRead == false)
                                    {
                                        // Header fields are name | target | weight | error text |
                                        // optional extras. "tableattr|D$T|2|msg|x|y" gives name
                                        // tableattr, DbName D, TableName T, QValue 2, ErrInfo msg
                                        // and MoreLst x, y.
                                        String[] header = lines[i].Split('|');

                                        // A header with fewer than four fields sets nothing, yet
                                        // it still counts as read below, so the following lines
                                        // still go into RowLst.
                                        if (header.Length >= 4)
                                        {
                                            wyCommon.ConventionName = header[0];

                                            // The target is split on '$' into database, table and
                                            // column parts.
                                            String[] target = header[1].Split('$');

                                            //需要后面数据分割
                                            if (target.Length == 3)
                                            {
                                                // A column is taken only when there are exactly
                                                // three parts; with four or more the table is still
                                                // set but the column is not.
                                                wyCommon.ColumnName = target[2];
                                            }

                                            wyCommon.DbName = target[0];
                                            if (target.Length > 1)
                                            {
                                                wyCommon.TableName = target[1];
                                            }

                                            // A weight that is not an integer throws here. The
                                            // exception reaches the catch in CommInfoAnalyz and
                                            // the whole answer scores 0.
                                            wyCommon.QValue = int.Parse(header[2]);
                                            wyCommon.ErrInfo = header[3];

                                            //对属性进行转化，方便后面程序的编写。

                                            if (header.Length > 4)
                                            {
                                                // Everything after the error text is kept in order
                                                // as extra arguments for the checker.
                                                for (int j = 4; j < header.Length; j++)
                                                {
                                                    moreList.Add(header[j]);
                                                }
                                                // Assigned only when extras exist, otherwise MoreLst
                                                // keeps whatever WyAccessCom starts with.
                                                wyCommon.MoreLst = moreList;
                                            }


                                        }
                                        // Set after the first non-empty line whether or not it
                                        // parsed, so a later line is never read as a header.
                                        headerRead = true;
                                    }
                                    else//把列表项全部放入数组列表中
                                    {
                                        // Data rows are kept as raw strings in script order for
                                        // the checker to read.
                                        resLst.Add(lines[i]);
                                    }
                                }
                            }
                        }
                        //将列表赋值
                        wyCommon.RowLst = resLst;
                        //将分解的各项值存入公式
                        WyCommonLst.Add(wyCommon);

                    }
                }

                // Null or empty input returns an empty list.
                return WyCommonLst;//将列表返回
            }

            /// <summary>
            /// 填充Max类检测语句
            /// </summary>
            /// <param name="ansCont"></param>
            /// <returns></returns>
            public static ArrayList MaxSingleManage(String ansCont)
            {
                // One entry per #MAX block, each a List<WyAccessCom> of its member rules, so
                // CommInfoAnalyz can score each group as a unit.
                ArrayList result = new ArrayList();
                if (!string.IsNullOrEmpty(ansCont))
                {
                    List<WyAccessCom> WyCommonLst;
                    WyAccessCom wyCommon;//呈现实体类
                    ArrayList moreList, resLst;//数组

                    // Captures only the text between #MAX and #ENDMAX, with the markers excluded.
                    // Blocks are not nested; a lazy match ends at the first #ENDMAX.
                    foreach (Match mc in Regex.Matches(ansCont, "(?<=(#MAX))[.\\s\\S]*?(?=(#ENDMAX))", RegexOptions.IgnoreCase))
                    {
                        // A fresh list per block keeps groups apart.
                        WyCommonLst = new List<WyAccessCom>(); //定义实体类的列表，用于存储实体类对象
                        // Rules inside the block use the same #B…#E form as plain rules.
                        foreach (Match mc2 in Regex.Matches(mc.Value, "(?<=(#B))[.\\s\\S]*?(?=(#E))", RegexOptions.IgnoreCase))
                        {
                            wyCommon = new WyAccessCom();

                            // Header and row parsing from here on matches SingleManage line for
                            // line, so a format change has to be made in all three parsers.
                            string[] lines = Regex.Split(mc2.Value, "\r\n", RegexOptions.IgnoreCase);
                            bool headerRead = false;//是否大于一条命令的约定，因为每条不一样。

                            moreList = new ArrayList();//重新实例化
                            resLst = new ArrayList();

                            if (lines.Length > 0)
                            {
                                for (int i = 0; i < lines.Length; i++)
                                {
                                    if ((lines[i] != "") && (lines[i] != "\r\n"))
                                    {
                                        if (headerRead == false)
                                        {
                                            String[] header = lines[i].Split('|');

                                            if (header.Length >= 4)
                                            {
                                                wyCommon.ConventionName = header[0];

                                                String[] target = header[1].Split('$');
                                                if (target.Length == 3)
                                                {
                                                    wyCommon.ColumnName = target[2];
                                                }
                                                wyCommon.DbName = target[0];
                                                if (target.Length > 1)
                                                {
                                                    wyCommon.TableName = target[1];
                                                }

                                                wyCommon.QValue = int.Parse(header[2]);
                                                wyCommon.ErrInfo = header[3];

                                                //对属性进行转化，方便后面程序的编写。
                                                if (header.Length > 4)
                                                {
                                                    for (int j = 4; j < header.Length; j++)
                                                    {
                                                        moreList.Add(header[j]);
                                                    }
                                                    wyCommon.MoreLst = moreList;
                                                }


                                            }
                                            headerRead = true;
                                        }
                                        else//把列表项全部放入数组列表中
                                        {
                                            resLst.Add(lines[i]);
                                        }
                                    }
                                }
                            }
                            //将列表赋值
                            wyCommon.RowLst = resLst;
                            // Rules are added in script order, which matters because the last
                            // rule's weight becomes the group's value in CommInfoAnalyz.
                            WyCommonLst.Add(wyCommon);


                        }
                        // A block without any #B…#E rule still adds an empty list, which scores
                        // nothing in either total.
                        result.Add(WyCommonLst);
                    }

                }

                // Null or empty input gives an empty ArrayList, so the #MAX phase is skipped.
                return result;//将列表返回
            }

            /// <summary>
            /// 填充And类检测语句
            /// </summary>
            /// <param name="ansCont"></param>
            /// <returns></returns>
            public static ArrayList AndSingleManage(String ansCont)
            {
                // Same structure as MaxSingleManage, but reads #AND … #ENDAND blocks for the
                // all-must-pass phase.
                ArrayList result = new ArrayList();
                if (!string.IsNullOrEmpty(ansCont))
                {
                    List<WyAccessCom> WyCommonLst;
                    WyAccessCom wyCommon;//呈现实体类
                    ArrayList moreList, resLst;//数组

                    // Marker text is excluded from the captured group, and the match is
                    // case-insensitive.
                    foreach (Match mc in Regex.Matches(ansCont, "(?<=(#AND))[.\\s\\S]*?(?=(#ENDAND))", RegexOptions.IgnoreCase))
                    {
                        WyCommonLst = new List<WyAccessCom>(); //定义实体类的列表，用于存储实体类对象
                        // Each #B…#E block inside the group becomes one member rule.
                        foreach (Match mc2 in Regex.Matches(mc.Value, "(?<=(#B))[.\\s\\S]*?(?=(#E))", RegexOptions.IgnoreCase))
                        {
                            wyCommon = new WyAccessCom();

                            // Header and row parsing is identical to SingleManage; see the header
                            // format there.
                            string[] lines = Regex.Split(mc2.Value, "\r\n", RegexOptions.IgnoreCase);
                            bool headerRead = false;//是否大于一条命令的约定，因为每条不一样。

                            moreList = new ArrayList();//重新实例化
                            resLst = new ArrayList();

                            if (lines.Length > 0)
                            {
                                for (int i = 0; i < lines.Length; i++)
                                {
                                    if ((lines[i] != "") && (lines[i] != "\r\n"))
                                    {
                                        if (headerRead == false)
                                        {
                                            String[] header = lines[i].Split('|');

                                            if (header.Length >= 4)
                                            {
                                                wyCommon.ConventionName = header[0];

                                                String[] target = header[1].Split('$');
                                                if (target.Length == 3)
                                                {
                                                    wyCommon.ColumnName = target[2];
                                                }
                                                wyCommon.DbName = target[0];
                                                if (target.Length > 1)
                                                {
                                                    wyCommon.TableName = target[1];
                                                }

                                                wyCommon.QValue = int.Parse(header[2]);
                                                wyCommon.ErrInfo = header[3];

                                                //对属性进行转化，方便后面程序的编写。
                                                if (header.Length > 4)
                                                {
                                                    for (int j = 4; j < header.Length; j++)
                                                    {
                                                        moreList.Add(header[j]);
                                                    }
                                                    wyCommon.MoreLst = moreList;
                                                }


                                            }
                                            headerRead = true;
                                        }
                                        else//把列表项全部放入数组列表中
                                        {
                                            resLst.Add(lines[i]);
                                        }
                                    }
                                }
                            }
                            //将列表赋值
                            wyCommon.RowLst = resLst;
                            // Order is kept because the last member's weight is what the whole
                            // group is worth.
                            WyCommonLst.Add(wyCommon);


                        }
                        // Empty groups are still added and later contribute 0 to both totals.
                        result.Add(WyCommonLst);
                    }

                }

                // Never null, so the caller's null test is only a guard.
                return result;//将列表返回
            }

            ////静态的方法

            /// <summary>
            /// 检测检测条款的合法性
            /// </summary>
            /// <param name="appointName">条款名字</param>
            /// <param name="qValue">权值</param>
            /// <returns>返回的结果</returns>
            public static bool CheckAppoint(String appointName, int qValue)
            {
                // Writes every name it checks to the log, whether or not it is valid.
                Loger.LogNote("检测[ " + appointName + " ]约定命令名\r\n");
                bool valid = false;
                // Scans every enum name without stopping at the first match; the result is the
                // same either way since the names are distinct.
                foreach (string conventName in Enum.GetNames(typeof(AccessPing.StaticAnalysisClass.ConventType)))
                {
                    // Only the rule name is lowercased; the enum names are compared as written,
                    // which works because they are all lowercase.
                    if (conventName == appointName.ToLower())
                    {
                        valid = true;
                    }
                }

                // The name test comes first, so an unknown name logs only the name error even if
                // its weight is also 0.
                if (!valid)
                {
                    Loger.LogErr("检测[ " + appointName + " ]约定命令名错误！\r\n");
                }
                else if (qValue == 0)
                {
                    // A known name with weight 0 is still rejected, so the rule is never run.
                    valid = false;
                    Loger.LogErr("检测[ " + appointName + " ]约定权值设置错误，应该是一个大于零的整数！\r\n");
                }
                // True only for a known name whose weight is not zero; callers run pingAll only on
                // true.
                return valid;
            }
        }
        #endregion
    }
}
