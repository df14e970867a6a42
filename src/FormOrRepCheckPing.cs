/*
 * Grades an Access database against expected settings by driving Access through the AccessOperate
 * automation wrapper. Each public Check method takes a WyAccessCom: its MoreLst says where to look
 * (form or report, object name, control or section), and its RowLst holds "key=value" lines of
 * expected values. Values are read by property name through GetPorperty and compared. The first
 * mismatch is written with Loger.LogNote and the method returns 0; when every line passes it
 * returns wyc.QValue as the score. Most control checks share OpenDatabaseToOperate, which opens
 * the database and finds the control, and the Access instance is quit before the method returns.
 * CheckProgFill instead reads a form or report code module as text and compares one marked blank
 * with accepted answers.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace MileBex
{
    /// <summary>
    /// The class has no fields, so the checks are independent and can be called in any order. All
    /// Access state lives in locals that each method creates and releases itself.
    /// </summary>
    class FormOrRepCheckPing
    {

        public FormOrRepCheckPing()
        {
        }

        /// <summary>
        /// Checks one control on a form or report: hyperlink, vertical text, back style, alignment,
        /// margins, caption, colours, font, border and special effect. MoreLst[0] is 1 for a form
        /// or 2 for a report, MoreLst[1] names the object and MoreLst[2] names the control.
        /// OpenDatabaseToOperate gets control type 100 with checkType true, so on a form a control
        /// with the right name but another type is not found. Keys that are not listed fall through
        /// to a lookup in the control's Properties collection.
        /// </summary>
        public int CheckLabel(WyAccessCom wyc)
        {
           
            string strModType = string.Empty;
            // The database path is TestPath joined with DbName, built the same way in every check;
            // OpenDatabaseToOperate opens it.
            string strFullName = Path.Combine(wyc.TestPath, wyc.DbName);

            // OpenDatabaseToOperate assigns this through its ref parameter as soon as Access is
            // opened. It is therefore set even when the control search fails or throws, so the
            // finally block can still quit that instance.
            AccessOperate AccOper = null;

            // Holds the control that was found. It stays null when the form, report or control
            // does not exist, and the method then returns 0 before any line is compared.
            object obAccCons = null;
            object objects = null;

            #region  "判断出入标志位是否正确"
            
            //应该包含3项

            if (wyc.MoreLst.Count < 3)
            {
                // With fewer than three MoreLst items the flag, object name or control name is
                // missing, so the check fails before Access is started and nothing is opened.
                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令项数不符合要求，该约定应该包含7项,而实际则包含[" + wyc.MoreLst.Count + "]项\r\n");
                return 0;
            }

            //至少应该2行

            if (wyc.RowLst.Count < 1)
            {
                // An empty RowLst leaves nothing to compare, and it fails instead of passing by
                // default. The logged count is RowLst.Count + 1, so an empty list is reported as
                // 1.
                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令行数不符合要求，该约定应该至少包含两行,而实际则包含[" + (wyc.RowLst.Count+1) + "]行\r\n");
                return 0;
            }

            if (wyc.MoreLst.Count > 3)
            {
                strModType = wyc.MoreLst[3].ToString();
            }
            #endregion

            try
            {
                #region  "Access操作开始"
                AccOper = null;

                // Opens Access, opens the named form or report and returns the control. On a miss
                // OpenDatabaseToOperate has already logged whether the object or the control was
                // absent, so this method only needs to test for null.
                obAccCons = OpenDatabaseToOperate(wyc.MoreLst, wyc.ConventionName, 100, strFullName, true, ref AccOper);

                // A return inside try still runs finally, which quits the Access instance that
                // OpenDatabaseToOperate started through the ref variable.
                if (obAccCons == null) return 0;
                #endregion

                #region "判断每一个属性是否正确"

                // Lines are checked in order and the first failure returns at once. Later lines
                // are then neither evaluated nor logged, so the log shows at most one mismatch per
                // call.
                for (int i = 0; i < wyc.RowLst.Count; i++)
                {
                    // Splitting on every '=' means a value that itself contains '=' gives more
                    // than two parts, and the else branch below rejects it. For example
                    // "CAPTION=a=b" splits into three pieces.
                    string[] strSetRow = wyc.RowLst[i].ToString().Split(new char[] { '=' });

                    if (strSetRow.Length == 2)
                    {
                        // Only the key is upper-cased, so "caption" and "Caption" both reach case
                        // CAPTION. The expected value keeps its case, and each case decides for
                        // itself whether case matters.
                        string strSetFunc = strSetRow[0].ToUpper();
                        switch (strSetFunc)
                        {
                            case "URL":
                                {
                                    // HyperlinkAddress is read by name through the wrapper. The
                                    // text of the returned value is what gets compared.
                                    object objectlink = AccOper.GetPorperty(obAccCons, "HyperlinkAddress");

                                    // This is a substring test, not equality. Expected "site"
                                    // passes for any address that contains it, and an empty
                                    // expected value always passes because IndexOf of an empty
                                    // string is 0.
                                    if (objectlink.ToString().IndexOf(strSetRow[1]) > -1)  // 设置正确
                                    {
                                        // Inside the switch, continue moves on to the next RowLst
                                        // line. Every case ends in continue or return, so no case
                                        // falls through to the next one.
                                        continue;
                                    }
                                    else // 设置不正确           
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + "要判断的标签的超链接设置错误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objectlink.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "SUBURL":
                                {
                                    // HyperlinkSubAddress uses the same substring rule as the
                                    // address above: any sub-address containing the expected text
                                    // passes.
                                    object objectsublink = AccOper.GetPorperty(obAccCons, "HyperlinkSubAddress");


                                    if (objectsublink.ToString().IndexOf(strSetRow[1]) > -1)// 设置正确
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + "要判断的标签的超链接的子地址设置错误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objectsublink.ToString() + "\r\n");

                                        return 0;
                                    }                                    
                                }
                            case "VERTICAL":
                                {

                                    // The expected 0 or 1 is turned into "false" or "true" to
                                    // match the lower-cased text of the property. Any other
                                    // expected text is trimmed, lower-cased and used as is, so
                                    // "True" becomes "true" and is also accepted.
                                    object objectver = AccOper.GetPorperty(obAccCons, "Vertical");

                                    if ((objectver.ToString().ToLower() != (strSetRow[1] == "0" ? "false" : strSetRow[1] == "1" ? "true" : strSetRow[1].Trim().ToLower())))
                                    {                                
                                            // Only 0 and 1 get a descriptive message. An expected
                                            // value such as "true" that reaches this point makes
                                            // Int32.Parse throw, and the outer catch logs the
                                            // exception and returns 0.
                                            if (Int32.Parse(strSetRow[1]) == 0)
                                            {
                                                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令标签的垂直显示设置错误" + "\r\n题面要求操作：不显示、编辑和打印垂直文本\r\n用户实际操作：显示、编辑和打印垂直文本" + "\r\n");
                                            }
                                            else if (Int32.Parse(strSetRow[1]) == 1)
                                            {
                                                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令标签的垂直显示设置错误" + "\r\n题面要求操作：显示、编辑和打印垂直文本\r\n用户实际操作：不显示、编辑和打印垂直文本" + "\r\n");
                                            }
                                            return 0;
                                    

                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            case "BACKSTYLE":
                                {
                                    // BackStyle is compared as an integer on both sides, so "01"
                                    // equals "1". Non-numeric text on either side throws, and the
                                    // outer catch turns that into 0.
                                    object objectStyle = AccOper.GetPorperty(obAccCons, "BackStyle");

                                    if (Int32.Parse(objectStyle.ToString()) != Int32.Parse(strSetRow[1]))
                                    {
                                        // The message covers only two values: when 0 is required
                                        // the actual value is reported as the other style, and the
                                        // reverse for 1. Any other required value returns 0
                                        // without a mismatch message.
                                        if (Int32.Parse(strSetRow[1]) == 0)
                                        {
                                            Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令标签的背景样式设置错误" + "\r\n题面要求操作：透明\r\n用户实际操作：常规" + "\r\n");
                                        }
                                        else if (Int32.Parse(strSetRow[1]) == 1)
                                        {
                                            Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令标签的背景样式设置错误" + "\r\n题面要求操作：常规\r\n用户实际操作：透明" + "\r\n");
                                        }
                                        return 0;

                                    }
                                    else
                                    {
                                        continue;
                                    }

                                }

                            case "TEXTALIGN":
                                {

                                    // TextAlign is compared as an integer. On a mismatch
                                    // GetTextAlignName turns both codes into display names; a code
                                    // outside 0 to 3 prints as empty text.
                                    object objectalign = AccOper.GetPorperty(obAccCons, "TextAlign");

                                    if (Int32.Parse(objectalign.ToString()) != Int32.Parse(strSetRow[1]))
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + "要评标签的文本的对齐属性设置错误" + "\r\n题面要求操作：" + GetTextAlignName(Int32.Parse(strSetRow[1])) + "\r\n用户实际操作：" + GetTextAlignName(Int32.Parse(objectalign.ToString())) + "\r\n");

                                        return 0;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            case "LEFTMARGIN":
                                {

                                    // The margins are compared as whole integers. The log adds the
                                    // same unit suffix to the expected and the actual number so
                                    // that the two read alike.
                                    object objectLeft = AccOper.GetPorperty(obAccCons, "LeftMargin");

                                    if (Int32.Parse(objectLeft.ToString()) != Int32.Parse(strSetRow[1]))
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + "标签的文本左边距设置错误" + "\r\n题面要求操作：" + strSetRow[1] + "缇\r\n用户实际操作：" + objectLeft.ToString() + "缇\r\n");

                                        return 0;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            case "RIGHTMARGIN":
                                {

                                    // The right margin uses the same integer rule as the left
                                    // margin; a fractional or non-numeric value throws and ends
                                    // the check with 0.
                                    object objectright = AccOper.GetPorperty(obAccCons, "RightMargin");

                                    if (Int32.Parse(objectright.ToString()) != Int32.Parse(strSetRow[1]))
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + "标签的文本右边距设置错误" + "\r\n题面要求操作：" + strSetRow[1] + "缇\r\n用户实际操作：" + objectright.ToString() + "缇\r\n");

                                        return 0;
                                    }
                                    else
                                    {
                                        continue;
                                    }

                                }
                            case "TOPMARGIN":
                                {
                                    // The top margin uses the same integer comparison and unit
                                    // suffix as the other margins.
                                    object objectTop = AccOper.GetPorperty(obAccCons, "TopMargin");

                                    if (Int32.Parse(objectTop.ToString()) != Int32.Parse(strSetRow[1]))
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + "标签的文本上边距设置错" + "\r\n题面要求操作：" + strSetRow[1] + "缇\r\n用户实际操作：" + objectTop.ToString() + "缇\r\n");

                                        return 0;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            case "BOTTOMMARGIN":
                                {
                                    // The bottom margin uses the same integer comparison and unit
                                    // suffix as the other margins.
                                    object objectbottom = AccOper.GetPorperty(obAccCons, "BottomMargin");

                                    if (Int32.Parse(objectbottom.ToString()) != Int32.Parse(strSetRow[1]))
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + "标签的文本下边距设置错" + "\r\n题面要求操作：" + strSetRow[1] + "缇\r\n用户实际操作：" + objectbottom.ToString() + "缇\r\n");
                                        return 0;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            case "CAPTION":
                                {

                                    // Caption is compared exactly: case-sensitive and without
                                    // trimming, unlike the generic branch at the end. A trailing
                                    // space in the caption therefore fails the line.
                                    object objectCaption = AccOper.GetPorperty(obAccCons, "Caption");

                                    if (objectCaption.ToString() != strSetRow[1])
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + "标签的文本标题有错" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objectCaption.ToString() + "\r\n");

                                        return 0;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            case "FORECOLOR":
                                {

                                    // Colours are compared as the text of the property value, not
                                    // as numbers. The expected value must be written exactly as
                                    // that text, so "0255" does not match an actual "255".
                                    object objectfore = AccOper.GetPorperty(obAccCons, "ForeColor");

                                    if (objectfore.ToString() != strSetRow[1])
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + "标签的文本字体颜色设置错" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objectfore.ToString() + "\r\n");
                                        return 0;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            case "FONTNAME":
                                {

                                    // FontName is compared as exact, case-sensitive text with no
                                    // trimming.
                                    object objectfont = AccOper.GetPorperty(obAccCons, "FontName");

                                    if (objectfont.ToString() != strSetRow[1])
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + "标签的文本字体设置错" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objectfont.ToString() + "\r\n");
                                        return 0;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            case "FONTSIZE":
                                {

                                    // FontSize is parsed as an integer on both sides. If either
                                    // text is not a whole number Int32.Parse throws, and the outer
                                    // catch turns that into 0.
                                    object objectsize = AccOper.GetPorperty(obAccCons, "FontSize");

                                    if (Int32.Parse(objectsize.ToString()) != Int32.Parse(strSetRow[1]))
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + "标签的文本字体大小设置错" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objectsize.ToString() + "\r\n");
                                        return 0;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            case "BACKCOLOR":
                                {

                                    // BackColor is compared as plain text, like ForeColor, so the
                                    // expected value must use the same digits as the property's
                                    // text.
                                    object objectback = AccOper.GetPorperty(obAccCons, "BackColor");

                                    if (objectback.ToString() != strSetRow[1])
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + "标签的背景颜色设置错" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objectback.ToString() + "\r\n");
                                        return 0;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            case "BORDERWIDTH":
                                {

                                    // BorderWidth is compared as text rather than as a number
                                    // here, so "1" and "01" differ.
                                    object objectwidth = AccOper.GetPorperty(obAccCons, "BorderWidth");

                                    if (objectwidth.ToString() != strSetRow[1])
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + "标签的边框宽度设置错" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objectwidth.ToString() + "\r\n");
                                        return 0;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            case "BORDERSTYLE":
                                {

                                    // BorderStyle is compared as text; the expected code must be
                                    // written exactly as the property value prints.
                                    object objectsty = AccOper.GetPorperty(obAccCons, "BorderStyle");

                                    if (objectsty.ToString() != strSetRow[1])
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + "标签的边框类型设置错" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objectsty.ToString() + "\r\n");
                                        return 0;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            case "BORDERCOLOR":
                                {

                                    // BorderColor is compared as text, the same way as the other
                                    // colour properties in this method.
                                    object objectcolor = AccOper.GetPorperty(obAccCons, "BorderColor");

                                    if (objectcolor.ToString() != strSetRow[1])
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + "标签的边框颜色设置错" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objectcolor.ToString() + "\r\n");
                                        return 0;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            case "SPECIALEFFECT":
                                {

                                    // SpecialEffect is compared as text; any difference in form,
                                    // even leading zeros, fails the line.
                                    object objecteffect = AccOper.GetPorperty(obAccCons, "SpecialEffect");

                                    if (objecteffect.ToString() != strSetRow[1])
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + "标签的特殊效果设置错" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objecteffect.ToString() + "\r\n");
                                        return 0;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }

                            default:
                                {

                                    // Any other key is looked up in the control's Properties
                                    // collection under its upper-cased name, and the Value of that
                                    // item is read. The comparison is trimmed and
                                    // case-insensitive, so an expected " yes " matches "YES".
                                    objects = AccOper.GetPorperty(obAccCons, "Properties", new object[] { strSetRow[0].ToUpper() });
                                    object objeatt = AccOper.GetPorperty(objects, "Value");

                                    if (objeatt.ToString().Trim().ToUpper() == strSetRow[1].Trim().ToUpper())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + "属性设置错误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objeatt.ToString() + "\r\n");

                                        return 0;
                                    }
                                }

                        }
                    }

                    else
                    {

                        // A line that does not split into exactly two parts, because it has no '='
                        // or more than one, fails the whole check. The raw line is logged.
                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + "属性有误，属性内容为：" + wyc.RowLst[i].ToString() + "\r\n");
                        return 0;
                    }


                }

                #endregion

            }
            catch (Exception ex)
            {
                // When the exception wraps another one, only the inner message is logged;
                // otherwise the exception's own message is used.
                Loger.LogNote("异常错误：" + (ex.InnerException == null ? ex.Message : ex.InnerException.Message) + "\r\n");
                 return 0;
            }
            finally
            {
                // Clears the object references, quits Access if it was started, and then forces a
                // collection. This frame then holds no live reference to anything obtained from
                // Access.
                objects = null;
                obAccCons = null;
                if (AccOper != null )
                {
                    AccOper.Quit();
                }

                AccOper = null;

                GC.Collect();
            }

            // Reached only when every RowLst line passed; the convention's score wyc.QValue is
            // returned.
            return wyc.QValue;
        }

        /// <summary>
        /// Checks general control settings: status bar text, tab stop, tab index, tip text, caption
        /// and default value. Anything else goes to the Properties collection. The control is found
        /// through OpenDatabaseToOperate with checkType false, so the name alone decides and the
        /// type argument 109 is not compared. Keys are matched lower-cased.
        /// </summary>
        public int CheckConOther(WyAccessCom wyc)
        {
            AccessOperate AccOper = null;
            object obAccCons = null;
            object objects = null;

            string strFullName = Path.Combine(wyc.TestPath, wyc.DbName);

            #region  "判断出入标志位是否正确"
            
            //应该包含3项

            if (wyc.MoreLst.Count < 3)
            {
                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令项数不符合要求，该约定应该包含7项,而实际则包含[" + wyc.MoreLst.Count + "]项\r\n");
                return 0;
            }

            //至少应该2行

            if (wyc.RowLst.Count < 1)
            {
                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令行数不符合要求，该约定应该至少包含两行,而实际则包含[" + (wyc.RowLst.Count + 1) + "]行\r\n");
                return 0;
            }

           
            #endregion
            try
            {
                // The same lookup as in CheckLabel, but without type checking. A null result has
                // already been logged, and finally quits the Access instance assigned through the
                // ref variable.
                obAccCons = OpenDatabaseToOperate(wyc.MoreLst, wyc.ConventionName, 109, strFullName, false, ref AccOper);
                if (obAccCons == null) return 0;

                #region "判断每一个属性是否正确"

                for (int i = 0; i < wyc.RowLst.Count; i++)
                {
                    string[] strSetRow = wyc.RowLst[i].ToString().Split(new char[] { '=' });

                    if (strSetRow.Length == 2)
                    {
                        // Keys are lower-cased here, unlike CheckLabel, so the case labels below
                        // are written in lower case.
                        string strSetFunc = strSetRow[0].ToLower();
                        switch (strSetFunc)
                        {
                            case "statusbar":
                                {
                                    object objectlink = AccOper.GetPorperty(obAccCons, "StatusBarText");

                                    // Both sides are trimmed and the comparison is case-sensitive:
                                    // "Hello " equals "Hello", but "hello" does not.
                                    if (objectlink.ToString().Trim() == strSetRow[1].Trim())  // 设置正确
                                    {
                                        continue;
                                    }
                                    else // 设置不正确           
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断状态栏文字有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objectlink.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "tabstop":
                                {
                                    // TabStop is compared as the trimmed text of its value. Unlike
                                    // the 0/1 mapping in CheckLabel, there is no mapping here, so
                                    // the expected text must match the property's own text.
                                    object objectsublink = AccOper.GetPorperty(obAccCons, "TabStop");


                                    if (objectsublink.ToString().Trim() == strSetRow[1].Trim())// 设置正确
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断是否接受Tab键有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objectsublink.ToString() + "\r\n");

                                        return 0;
                                    }
                                }
                            case "tabindex":
                                {
                                    // TabIndex is compared as trimmed text, so "3" and "03"
                                    // differ.
                                    object objectver = AccOper.GetPorperty(obAccCons, "TabIndex");


                                    if (objectver.ToString().Trim() == strSetRow[1].Trim())// 设置正确
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断Tab键的索引值有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objectver.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "contiptext":
                                {
                                    // ControlTipText is compared trimmed and case-sensitive.
                                    object objectstyle = AccOper.GetPorperty(obAccCons, "ControlTipText" );


                                    if (objectstyle.ToString().Trim() == strSetRow[1].Trim())// 设置正确
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断提示文本有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objectstyle.ToString() + "\r\n");
                                        return 0;
                                    }
                                }

                            case "caption":
                                {
                                    // Caption here is trimmed on both sides, unlike CheckLabel's
                                    // exact comparison.
                                    object objectstyle = AccOper.GetPorperty(obAccCons, "Caption");


                                    if (objectstyle.ToString().Trim() == strSetRow[1].Trim())// 设置正确
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断标题有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objectstyle.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            // Key "d" checks DefaultValue. Every '=' is removed from the actual
                            // value before comparing, so an actual "=5" matches an expected "5".
                            // The expected side cannot contain '=', because the line split above
                            // would then give more than two parts.
                            case "d":
                                {
                                    object objectstyle = AccOper.GetPorperty(obAccCons, "DefaultValue");



                                    if (objectstyle.ToString().Trim().Replace("=","") == strSetRow[1].Trim())// 设置正确
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断默认值有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objectstyle.ToString() + "\r\n");
                                        return 0;
                                    }
                                }

                            default:
                                {
                                    // Any other key uses the same generic lookup as CheckLabel:
                                    // the upper-cased key names a Properties item, and its Value
                                    // is compared trimmed and case-insensitive.
                                    objects = AccOper.GetPorperty(obAccCons, "Properties", new object[] { strSetRow[0].ToUpper() });
                                    object objeatt = AccOper.GetPorperty(objects, "Value");

                                    if (objeatt.ToString().Trim().ToUpper() == strSetRow[1].Trim().ToUpper())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + "属性设置错误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objeatt.ToString() + "\r\n");

                                        return 0;
                                    }
                                }

                        }

                    }

                    else
                    {

                        // A line that does not split into exactly key and value is rejected and
                        // logged as it stands.
                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + "属性有误，属性内容为：" + wyc.RowLst[i].ToString() + "\r\n");
                        return 0;
                    }

                }

                #endregion


            }
            catch (Exception ex)
            {
                // Only the outer exception message is logged here, even when an inner exception is
                // present.
                Loger.LogNote("异常错误：" + ex.Message + "\r\n");
                return 0;
            }
            finally
            {
                // Releases the control reference, quits Access if OpenDatabaseToOperate started
                // it, and forces a collection.
                objects = null;
                obAccCons = null;
                if (AccOper != null)
                {
                    AccOper.Quit();
                }

                AccOper = null;

                GC.Collect();
            }

            // The score is returned only after every line passed.
            return wyc.QValue;
        }

        /// <summary>
        /// Checks the position, size and caption of a control in one section of a form or report.
        /// MoreLst[0] is 1 for a form or 2 for a report, MoreLst[1] is its name, MoreLst[2] is the
        /// section index and MoreLst[3] is the control name. OpenDatabaseToOperate reads the form's
        /// whole Controls collection, while this method reads the Controls of one Section, so it
        /// does its own lookup. The finally block here does not quit Access, so every exit path
        /// calls Quit itself.
        /// </summary>
        public int CheckPosition(WyAccessCom wyc)
        {
            // Set to the matching control in the chosen section. It stays null if no control there
            // has the expected name.
            object objControl = null; 
            string strFrmName = string.Empty;
            string strConName = string.Empty;
            AccessOperate AccOper = null;
            string strFullName = Path.Combine(wyc.TestPath, wyc.DbName);

            if (wyc.MoreLst.Count < 3)
            {
                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令项数不符合要求，该约定应该包含7项,而实际则包含[" + wyc.MoreLst.Count + "]项\r\n");
                return 0;
            }
            if (wyc.RowLst.Count < 1)
            {

                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令行数不符合要求，该约定应该至少包含两行,而实际则包含[" + (wyc.RowLst.Count+1) + "]行\r\n");
                return 0;
            }
            try
            {

                // Access is opened directly. Unlike OpenDatabaseToOperate, nothing outside this
                // method holds the instance, so each return below quits it first.
                AccOper = new AccessOperate(strFullName);

                // Int32.Parse throws on a non-numeric flag and the catch returns 0. A value other
                // than 1 or 2 skips both branches, leaves strFrmName empty and fails at the name
                // test below.
                if (Int32.Parse(wyc.MoreLst[0].ToString()) == 1)//窗体
                {
                    //处理窗体
                    object AllForm = AccOper.GetPorperty(AccOper.AccDBs, "AllForms");//窗体集

                    object countforms = AccOper.GetPorperty(AllForm, "Count");

                    // Count is read once, but its text is parsed again on each pass. The loop
                    // covers items 0 to Count-1 of AllForms, the collection of every form in the
                    // database.
                    for (int i = 0; i < Int32.Parse(countforms.ToString()); i++)
                    {
                        object objFormItem = AccOper.GetPorperty(AllForm, "Item", new object[] { i });

                        // Names are trimmed and upper-cased on both sides, so "Orders " matches
                        // "ORDERS".
                        string temp = AccOper.GetPorperty(objFormItem, "Name").ToString().Trim().ToUpper();
                        if (temp == wyc.MoreLst[1].ToString().Trim().ToUpper())
                        {
                            strFrmName = temp;

                            // DoCmd is needed to open the form. Its sections and controls are read
                            // from the open form, which is taken as the first entry of Forms; this
                            // relies on the form just opened being at index 0.
                            object objdocmd = AccOper.GetPorperty(AccOper.AccApp, "DoCmd");

                            //必须得先开启窗体
                            AccOper.CallMethod(objdocmd, "OpenForm", new object[] { temp, 1 });

                            //---开始执行代码，查找要改变属性的控件---//

                            object objfrm = AccOper.GetPorperty(AccOper.AccApp, "Forms", new object[] { 0 });

                            // The section index comes from MoreLst[2] as an integer, so "0" is
                            // passed as 0. Only that section's Controls are searched.
                            object objsegs = AccOper.GetPorperty(objfrm, "Section", new object[] { Int32.Parse( wyc.MoreLst[2].ToString())});

                            object objCons = AccOper.GetPorperty(objsegs, "Controls");

                            object nCount = AccOper.GetPorperty(objCons, "Count");

                            for (int j = 0; j < Int32.Parse(nCount.ToString()); j++)
                            {
                                object objCon = AccOper.GetPorperty(objCons, "Item", new object[] { j });

                                // Control names are upper-cased but not trimmed, while the
                                // expected name is trimmed. The loop does not break, so if several
                                // controls matched, the last one would be kept.
                                string temCons = AccOper.GetPorperty(objCon, "Name").ToString().ToUpper();

                                if (temCons == wyc.MoreLst[3].ToString().Trim().ToUpper())
                                {
                                    strConName = temCons;

                                    objControl = objCon;
                                }

                            }

                        }
                    }
                }
                else if (Int32.Parse(wyc.MoreLst[0].ToString()) == 2)
                {
                    // The report branch mirrors the form branch: it uses AllReports, opens the
                    // report with OpenReport, takes Reports(0) and searches the controls of the
                    // given section.
                    object objreport = AccOper.GetPorperty(AccOper.AccDBs, "AllReports");//报表集

                    object countrpts = AccOper.GetPorperty(objreport, "Count");

                    for (int i = 0; i < Int32.Parse(countrpts.ToString()); i++)
                    {
                        object objReportItem = AccOper.GetPorperty(objreport, "Item", new object[] { i });

                        string temp = AccOper.GetPorperty(objReportItem, "Name").ToString().Trim().ToUpper();

                        if (temp == wyc.MoreLst[1].ToString().Trim().ToUpper())
                        {
                            strFrmName = temp;

                            object objdocmd = AccOper.GetPorperty(AccOper.AccApp, "DoCmd");

                            //必须得先开启报表
                            AccOper.CallMethod(objdocmd, "OpenReport", new object[] { temp, 1 });

                            //---开始执行代码，查找要改变属性的控件---//
                            object objfrm = AccOper.GetPorperty(AccOper.AccApp, "Reports", new object[] { 0 });

                            // The same section index from MoreLst[2] is applied to the open
                            // report.
                            object objsegs = AccOper.GetPorperty(objfrm, "Section", new object[] { Int32.Parse(wyc.MoreLst[2].ToString()) });

                            object objCons = AccOper.GetPorperty(objsegs, "Controls");

                            object nCount = AccOper.GetPorperty(objCons, "Count");

                            for (int j = 0; j < Int32.Parse(nCount.ToString()); j++)
                            {
                                object objCon = AccOper.GetPorperty(objCons, "Item", new object[] { j });

                                string temCons = AccOper.GetPorperty(objCon, "Name").ToString().ToUpper();

                                // The name test is the same as for forms: the control name is
                                // upper-cased only, and the expected name is trimmed and
                                // upper-cased.
                                if (temCons == wyc.MoreLst[3].ToString().Trim().ToUpper())
                                {
                                    strConName = temCons;

                                    objControl = objCon;
                                }

                            }
                        }

                    }

                }
                // The form or report must have been found. Access is quit explicitly because this
                // method's finally does not do it.
                if (string.IsNullOrEmpty(strFrmName))
                { 
                    Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令找不到要评分的窗体或报表" + "\r\n题面要求操作：窗体或报表名称为" + wyc.MoreLst[1].ToString() + "\r\n用户实际操作：未设置或错误的设置\r\n");

                    AccOper.Quit();

                    return 0;
                }

                // A found object with no matching control in that section fails separately, with
                // the control name from MoreLst[3] in the log.
                if (string.IsNullOrEmpty(strConName))
                {
                    Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令要评分的窗体或报表上找不到要评的控件" + "\r\n题面要求操作：控件名称为" + wyc.MoreLst[3].ToString ()+ "\r\n用户实际操作：未设置或错误的设置\r\n");

                    AccOper.Quit();

                    return 0;
                }

                // Each RowLst line is split on '=' into key and value. The first mismatch quits
                // Access and returns 0.
                for (int i = 0; i < wyc.RowLst.Count; i++)
                {
                    string[] strSetRow = wyc.RowLst[i].ToString().Split(new char[] { '=' });

                    if (strSetRow.Length == 2)
                    {
                        string strSetFunc = strSetRow[0].ToLower();
                        switch (strSetFunc)
                        {
                            case "left":
                                {
                                    // Position and size pass within 50 units either way of the
                                    // expected value: expected 1000 accepts anything from 950 to
                                    // 1050, and 1051 fails. Both sides must parse as integers,
                                    // otherwise the catch returns 0.
                                    object objectleft = AccOper.GetPorperty(objControl, "Left");


                                    if ((Int32.Parse(objectleft.ToString().Trim()) == Int32.Parse(strSetRow[1].Trim()))
                                        || (Math.Abs(Int32.Parse(objectleft.ToString().Trim()) - Int32.Parse(strSetRow[1].Trim())) <= 50))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断控件的左边距有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objectleft.ToString() + "\r\n");
                                        AccOper.Quit();
                                        return 0;
                                    }
                                }
                            case "top":
                                {
                                    // Top uses the same 50-unit tolerance as left.
                                    object objecttop = AccOper.GetPorperty(objControl, "Top");


                                    if ((Int32.Parse(objecttop.ToString().Trim()) == Int32.Parse(strSetRow[1].Trim()))
                                        || (Math.Abs(Int32.Parse(objecttop.ToString().Trim()) - Int32.Parse(strSetRow[1].Trim())) <= 50))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断控件的上边距有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objecttop.ToString() + "\r\n");
                                        AccOper.Quit();
                                        return 0;
                                    }
                                }
                            case "width":
                                {
                                    // Width uses the same 50-unit tolerance.
                                    object objectwith = AccOper.GetPorperty(objControl, "Width");


                                    if ((Int32.Parse(objectwith.ToString().Trim()) == Int32.Parse(strSetRow[1].Trim()))
                                        || (Math.Abs(Int32.Parse(objectwith.ToString().Trim()) - Int32.Parse(strSetRow[1].Trim())) <= 50))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断控件的宽度有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objectwith.ToString() + "\r\n");
                                        AccOper.Quit();
                                        return 0;
                                    }
                                }
                            case "height":
                                {
                                    // Height uses the same 50-unit tolerance.
                                    object objectheight = AccOper.GetPorperty(objControl, "Height");


                                    if ((Int32.Parse(objectheight.ToString().Trim()) == Int32.Parse(strSetRow[1].Trim())) 
                                        || (Math.Abs(Int32.Parse(objectheight.ToString().Trim()) - Int32.Parse(strSetRow[1].Trim())) <= 50))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断控件的高度有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objectheight.ToString() + "\r\n");
                                        AccOper.Quit();
                                        return 0;
                                    }
                                }
                            case "caption":
                                {
                                    // Caption is compared trimmed and case-sensitive, with no
                                    // tolerance.
                                    object objetcontrol = AccOper.GetPorperty(objControl, "Caption");

                                    if (objetcontrol.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断标题有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objetcontrol.ToString() + "\r\n");

                                        AccOper.Quit();

                                        return 0;
                                    }
                                }
                            // Keys other than left, top, width, height and caption are skipped
                            // without failing the check.
                            default: break;
                        }
                    }

                    else
                    {

                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令属性有误，属性内容为：" + wyc.RowLst[i].ToString() + "\r\n");
                        AccOper.Quit();
                        return 0;
                    }

                }
                // On the normal exit Access is quit here, because the finally block only clears
                // references and collects.
                AccOper.Quit();
                AccOper = null;
                return wyc.QValue;
            }

            catch (Exception ex)
            {
                // The catch quits Access itself for the same reason: an exception raised after the
                // instance was created would otherwise leave it running.
                Loger.LogNote("异常错误：" + ex.Message + "\r\n");
                if (AccOper != null )
                {
                    AccOper.Quit();
                }

                AccOper = null;
                       
                return 0;
            }
            finally
            {
                // Only clears the reference and collects. Quitting has already happened on every
                // path that created an instance.
                objControl = null;            

                AccOper = null;

                GC.Collect();
            }
        
        }
        /// <summary>
        /// Checks text box settings (decimal places, scroll bars, grow and shrink, line spacing,
        /// Enter key, auto-correct, auto-tab, input mask and control source) on a control found by
        /// name through OpenDatabaseToOperate without type checking. Each line is cut at its first
        /// '=' instead of being split, so an expected value may itself contain '='. Keys not listed
        /// fail the check.
        /// </summary>
        public int CheckTextBox(WyAccessCom wyc)
        {
            object obAccCons = null;

            AccessOperate AccOper = null;
            string strErrMsg = string.Empty;

            string strRit = string.Empty;
            string strFor = string.Empty;

            string strFullName = Path.Combine(wyc.TestPath, wyc.DbName);

            #region  "判断出入标志位是否正确"
            
            //应该包含3项

            if (wyc.MoreLst.Count < 3)
            {
                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令项数不符合要求，该约定应该包含7项,而实际则包含[" + wyc.MoreLst.Count + "]项\r\n");
                return 0;
            }

            //至少应该2行

            if (wyc.RowLst.Count < 1)
            {
                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令行数不符合要求，该约定应该至少包含两行,而实际则包含[" + (wyc.RowLst.Count+1) + "]行\r\n");
                return 0;
            }



            #endregion

            try
            {
                // The lookup is by name only (checkType false). A null result has already been
                // logged, and finally quits the instance assigned through the ref variable.
                obAccCons = OpenDatabaseToOperate(wyc.MoreLst, wyc.ConventionName, 109, strFullName, false, ref AccOper);

             

                if (obAccCons == null) return 0;

                #region "判断每一个属性是否正确"

                for (int i = 0; i < wyc.RowLst.Count; i++)
                {
                    List<string> strLstCodes = new List<string>();
                    int pos = 0;
                    string strTemp = wyc.RowLst[i].ToString();

                    // IndexOf finds the first '=', so "source==[a]+[b]" gives key "source" and
                    // value "=[a]+[b]". A line with no '=' gives -1, Substring(0, -1) throws, and
                    // the catch returns 0.
                    pos = strTemp.IndexOf("=");
                    string strKey = strTemp.Substring(0, pos);
                    strLstCodes.Add(strKey);
                    string strExpected = strTemp.Substring(pos + 1, strTemp.Length - (pos + 1));
                    strLstCodes.Add(strExpected);

                        if (strLstCodes.Count == 2)
                        {
                            // The key is lower-cased; the value keeps its case for the cases that
                            // compare text.
                            string strSetFunc = strLstCodes[0].ToLower();
                            switch (strSetFunc)
                            {

                                #region  "decimal"

                                case "decimal":
                                    {
                                        // DecimalPlaces is compared as an integer. On a mismatch
                                        // both values are logged with a count unit.
                                        object objValue = AccOper.GetPorperty(obAccCons, "DecimalPlaces");

                                        if (Int32.Parse(objValue.ToString().Trim()) == Int32.Parse(strLstCodes[1].Trim()))
                                        {

                                            continue;
                                        }
                                        else
                                        {
                                            strErrMsg = "文本框的小数位数设置有误";
                                            strRit = strLstCodes[1] + "位";
                                            strFor = objValue.ToString() + "位";

                                            // 255 is logged with its own label instead of a count.
                                            // Because of the else-if, when the expected value is
                                            // 255 the actual side is never relabelled, even if it
                                            // is also 255.
                                            if (Int32.Parse(strLstCodes[1]) == 255)
                                            {
                                                strRit = "自动";
                                            }
                                            else if (Int32.Parse(objValue.ToString()) == 255)
                                            {
                                                strFor = "自动";
                                            }
                                            Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErrMsg + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");
                                            return 0;
                                        }
                                    }

                                #endregion
                                #region "scrollbar"
                                case "scrollbar":
                                    {
                                        // ScrollBars is compared as an integer; GetScrollBarStyle
                                        // turns both codes into the text shown in the log.
                                        object objValue = AccOper.GetPorperty(obAccCons, "ScrollBars");

                                        if (Int32.Parse(objValue.ToString().Trim()) == Int32.Parse(strLstCodes[1].Trim()))
                                        {

                                            continue;
                                        }
                                        else
                                        {
                                            strErrMsg = "文本框的滚动条的风格设置有误";
                                            strRit = GetScrollBarStyle(Int32.Parse(strLstCodes[1]));
                                            strFor = GetScrollBarStyle(Int32.Parse(objValue.ToString()));
                                            Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErrMsg + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");
                                            return 0;
                                        }
                                    }

                                #endregion
                                #region "CanGrow"
                                case "cangrow":
                                    {
                                        // If the property value is a boolean, Convert.ToInt32
                                        // gives 1 for true and 0 for false, so the expected value
                                        // is written as 0 or 1.
                                        object objValue = AccOper.GetPorperty(obAccCons, "CanGrow");

                                        if (Convert.ToInt32(objValue) == Int32.Parse(strLstCodes[1].Trim()))
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            strErrMsg = "文本框的是否可以扩大属性设置有误";
                                            // The message covers two values: an expected 1 reports
                                            // the actual as not allowed, and anything else reports
                                            // the reverse.
                                            if (Int32.Parse(strLstCodes[1].Trim()) == 1)
                                            {
                                                strRit = "可以扩大";
                                                strFor = "不可以";

                                            }
                                            else
                                            {
                                                strRit = "不可以扩大";
                                                strFor = "可以";
                                            }
                                            Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErrMsg + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");
                                            return 0;
                                        }
                                    }

                                #endregion
                                #region "CanShrink"
                                case "canshrink":
                                    {
                                        // CanShrink uses the same 0/1 conversion and two-way
                                        // message as CanGrow.
                                        object objValue = AccOper.GetPorperty(obAccCons, "CanShrink");

                                        if (Convert.ToInt32(objValue) == Int32.Parse(strLstCodes[1].Trim()))
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            strErrMsg = "文本框的是否可以缩小属性设置有误";
                                            if (Int32.Parse(strLstCodes[1].Trim()) == 1)
                                            {
                                                strRit = "可以缩小";
                                                strFor = "不可以";

                                            }
                                            else
                                            {
                                                strRit = "不可以缩小";
                                                strFor = "可以";
                                            }
                                            Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErrMsg + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");
                                            return 0;
                                        }
                                    }

                                #endregion
                                #region "LineSpacing"
                                case "linespacing":
                                    {
                                        // LineSpacing is compared as an integer, and both texts
                                        // are logged as they are.
                                        object objValue = AccOper.GetPorperty(obAccCons, "LineSpacing");

                                        if (Int32.Parse(objValue.ToString().Trim()) == Int32.Parse(strLstCodes[1].Trim()))
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            strErrMsg = "文本框的行距设置有误";

                                            strRit = strLstCodes[1];
                                            strFor = objValue.ToString();
                                            Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErrMsg + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");
                                            return 0;
                                        }
                                    }

                                #endregion
                                #region "EnterKey"
                                case "enterkey":
                                    {
                                        // Boolean.Parse on both sides means the expected value
                                        // must be "true" or "false" (any case), not 0 or 1. An
                                        // expected "1" throws, and the catch returns 0.
                                        object objValue = AccOper.GetPorperty(obAccCons, "EnterKeyBehavior");

                                        if (Boolean.Parse(objValue.ToString().Trim()) == Boolean.Parse(strLstCodes[1].Trim()))
                                        {

                                            continue;
                                        }
                                        else
                                        {
                                            strErrMsg = "文本框的Enter键行为设置有误";
                                            if (Boolean.Parse(strLstCodes[1].Trim()))
                                            {
                                                strRit = "键入新行";
                                                strFor = "默认值";
                                            }
                                            else
                                            {
                                                strRit = "默认值";
                                                strFor = "键入新行";
                                            }


                                            Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErrMsg + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");
                                            return 0;
                                        }
                                    }

                                #endregion
                                #region "AutoCorrect"
                                case "autocorrect":
                                    {
                                        object objValue = AccOper.GetPorperty(obAccCons, "AllowAutoCorrect");

                                        // Only "1" means true. Any other expected text, including
                                        // "true", means false.
                                        bool blnExpected = strLstCodes[1].Trim() == "1" ? true : false;

                                        if (Boolean.Parse(objValue.ToString().Trim()) == blnExpected)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            strErrMsg = "文本框的是否允许自动更正设置有误";
                                            // A non-numeric expected value that failed the
                                            // comparison makes Int32.Parse throw before the
                                            // message is built. The catch still returns 0.
                                            if (Int32.Parse(strLstCodes[1].Trim()) == 1)
                                            {
                                                strRit = "允许";
                                                strFor = "不允许";
                                            }
                                            else
                                            {
                                                strRit = "不允许";
                                                strFor = "允许";
                                            }
                                            Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErrMsg + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");
                                            return 0;
                                        }
                                    }

                                #endregion
                                #region "AutoTab"
                                case "autotab":
                                    {
                                        object objValue = AccOper.GetPorperty(obAccCons, "AutoTab");
                                        // AutoTab uses the same rule as auto-correct: the expected
                                        // "1" means true, and the property text must parse with
                                        // Boolean.Parse.
                                        bool blnExpected = strLstCodes[1].Trim() == "1" ? true : false;
                                        if (Boolean.Parse(objValue.ToString().Trim()) == blnExpected)
                                        {

                                            continue;
                                        }
                                        else
                                        {
                                            strErrMsg = "文本框的是否允许自动Tab键设置有误";
                                            if (Int32.Parse(strLstCodes[1].Trim()) == 1)
                                            {
                                                strRit = "允许";
                                                strFor = "不允许";
                                            }
                                            else
                                            {
                                                strRit = "不允许";
                                                strFor = "允许";
                                            }

                                            Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErrMsg + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");
                                            return 0;
                                        }
                                    }

                                #endregion
                                #region "Password"
                                case "inputmask":
                                    {
                                        // InputMask is compared trimmed and case-insensitive, so
                                        // an expected "Password" matches "PASSWORD".
                                        object objValue = AccOper.GetPorperty(obAccCons, "InputMask");

                                        if (objValue.ToString().Trim().ToLower() == strLstCodes[1].Trim().ToLower())
                                        {

                                            continue;
                                        }
                                        else
                                        {
                                            strErrMsg = "文本框的密码设置有误";

                                            strRit = strLstCodes[1];
                                            strFor = objValue.ToString();

                                            Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErrMsg + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");
                                            return 0;
                                        }
                                    }

                                #endregion
                                #region "ControlSource"
                                case "source":
                                    {
                                        // Accepted values are separated by ';', and the control
                                        // source matches if any one of them fits.
                                        string strSource = AccOper.GetPorperty(obAccCons, "ControlSource").ToString();

                                        string[] strSetRow = strLstCodes[1].Split(new char[] { ';' });

                                        bool blnMatched = false;

                                        // ReplaceStr removes only the first '=', '[' and ']', and
                                        // the same steps are applied to each alternative below.
                                        // "=[Price]" becomes "Price", while "[a]+[b]" becomes
                                        // "a+[b]" on both sides and still matches.
                                        strSource = ReplaceStr(strSource, "=", "");
                                        strSource = ReplaceStr(strSource, "[", "");
                                        strSource = ReplaceStr(strSource, "]", "");

                                        for (int j = 0; j < strSetRow.Length; j++)
                                        {
                                            strSetRow[j] = ReplaceStr(strSetRow[j], "=", "");
                                            strSetRow[j] = ReplaceStr(strSetRow[j], "[", "");
                                            strSetRow[j] = ReplaceStr(strSetRow[j], "]", "");

                                            // The comparison is case-insensitive and does not
                                            // trim. The loop stops at the first alternative that
                                            // matches.
                                            if (strSource.ToUpper() == strSetRow[j].ToUpper())
                                            {
                                                blnMatched = true;
                                                break;
                                            }

                                        }

                                        if (blnMatched)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            strErrMsg = "文本框数据源设置错误";

                                            // The log shows the full expected list and the actual
                                            // source after its first '=', '[' and ']' were
                                            // removed.
                                            Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErrMsg + "\r\n题面要求操作：" + strLstCodes[1] + "\r\n用户实际操作：" + strSource + "\r\n");
                                            return 0;
                                        }
                                    }

                                #endregion               

                                default:
                                    {
                                        // An unrecognised key fails the check, and the log names
                                        // the expected value.
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strLstCodes[1] + "有误\r\n");
                                        return 0;
                                    }

                            }
                        }

                        else
                        {

                            Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令属性有误，属性内容为：" + wyc.RowLst[i].ToString() + "\r\n");
                            return 0;
                        }

                }

                #endregion
            }
            catch (Exception ex)
            {
                // Any parse or automation error in a line ends the check here with 0.
                Loger.LogNote("异常错误：" + ex.Message + "\r\n");
                return 0;
            }
            finally
            {
                // Releases the control, quits the Access instance assigned by
                // OpenDatabaseToOperate and forces a collection.
                obAccCons = null;

                if (AccOper != null)
                {
                    AccOper.Quit();
                }

                AccOper = null;

                GC.Collect();
            }

            return wyc.QValue;
        }

        /// <summary>
        /// Opens the database in a new AccessOperate that is handed back through the ref parameter.
        /// It finds the form (Morelist[0] = 1) or report (2) named Morelist[1], opens it, and
        /// returns the control named Morelist[2] from its Controls collection. Returns null after
        /// logging when the object or the control is missing. Exceptions are rethrown to the
        /// caller, whose finally quits Access because the ref variable is already set. Names
        /// compare case-insensitively.
        /// </summary>
        private object OpenDatabaseToOperate(ArrayList Morelist, string ConventionName, int controlType, string testPath, bool checkType, ref AccessOperate AccOper)
        {
            string strFrmName = string.Empty;
            string strConName = string.Empty;
            object objAccCons = null;
            object objAccForm = null;


            object objAccRepts = null;
            object objAccRept = null;

            object objCons = null;
            object objCon = null;

            try
            {

                // Assigned to the caller's variable at once, so the caller can quit this instance
                // even if a later step throws.
                AccOper = new AccessOperate(testPath);

                // DoCmd is fetched once and used by either branch to open the form or report.
                object objdo = AccOper.GetPorperty(AccOper.AccApp, "DoCmd");

                // Int32.Parse throws on a non-numeric flag, and the caller's catch logs it. Values
                // other than 1 and 2 match neither branch, so both not-found messages are logged
                // and null is returned.
                if (Int32.Parse(Morelist [0].ToString()) == 1)
                {
                    //处理窗体
                    object AllForm = AccOper.GetPorperty(AccOper.AccDBs, "AllForms");//窗体集

                    object countforms = AccOper.GetPorperty(AllForm, "Count");

                    for (int i = 0; i < Int32.Parse(countforms.ToString()); i++)
                    {
                        // AllForms lists every form in the database, open or not; only its Name is
                        // read here, to find the one to open.
                        objAccForm = AccOper.GetPorperty(AllForm, "Item",new object[]{i });

                        string temp = AccOper.GetPorperty(objAccForm, "Name").ToString().Trim().ToUpper();//窗体的名称
                        if (temp == Morelist[1].ToString().Trim().ToUpper())
                        {
                            strFrmName = temp;

                            //必须得先开启窗体
                            AccOper.CallMethod(objdo, "OpenForm", new object[] { temp, 1 });
                        
                            //---开始执行代码，查找要改变属性的控件---//

                            object objfrm = AccOper.GetPorperty(AccOper.AccApp, "Forms", new object[] { 0 });

                            // The controls are read from the open form, taken as the first entry
                            // of Forms, which relies on the form just opened being at index 0.
                            objCons = AccOper.GetPorperty(objfrm,"Controls");
                         

                            object nCount = AccOper.GetPorperty(objCons, "Count");

                            for (int j = 0; j < Int32.Parse(nCount.ToString()); j++)
                            {
                                objCon = AccOper.GetPorperty(objCons,"Item", new object[] { j });

                                // ControlType is read for every control, even when checkType is
                                // false and the value is not used.
                                object obType = AccOper.GetPorperty(objCon, "ControlType");

                                // The control name is upper-cased but not trimmed, while the
                                // expected name is trimmed. The loops continue after a match, so
                                // the last match is the one returned.
                                string temCons = AccOper.GetPorperty(objCon,"Name").ToString().ToUpper();


                                 if (temCons == Morelist[2].ToString().Trim().ToUpper())
                                {
                                    // With checkType set, a control with the right name but a
                                    // ControlType other than controlType is skipped, so a wrong
                                    // control type counts as not found.
                                    if (checkType == true)
                                    {
                                        if (Int32.Parse(obType.ToString()) == controlType)
                                        {
                                            strConName = temCons;


                                            objAccCons = objCon;
                                        }
                                    }
                                    else
                                    {
                                        strConName = temCons;


                                        objAccCons = objCon;
                                        
                                    }



                                }

                            }



                        }

                    }



                }

                else if (Int32.Parse(Morelist[0].ToString()) == 2)
                {
                    //处理报表
                    object AllReports = AccOper.GetPorperty(AccOper.AccDBs, "AllReports");//报表集

                    object countrpts = AccOper.GetPorperty(AllReports, "Count");

                    for (int i = 0; i < Int32.Parse(countrpts.ToString()); i++)
                    {
                        // The report branch mirrors the form branch, using AllReports to find the
                        // name and Reports(0) after OpenReport.
                        objAccRepts = AccOper.GetPorperty(AllReports, "Item",new object[]{i });

                        string temp = AccOper.GetPorperty(objAccRepts, "Name").ToString().Trim().ToUpper();//报表的名称

                        if (temp == Morelist[1].ToString().Trim().ToUpper())
                        {
                            strFrmName = temp;

                            //必须得先开启报表
                            AccOper.CallMethod(objdo,"OpenReport", new object[] { temp, 1 });

                            //---开始执行代码，查找要改变属性的控件---//

                            object objreport = AccOper.GetPorperty(AccOper.AccApp, "Reports", new object[] { 0 });

                            // Controls of the open report, searched by name in the same way as for
                            // forms.
                            objCons = AccOper.GetPorperty(objreport,"Controls");

                            object nCount = AccOper.GetPorperty(objCons,"Count");

                            for (int j = 0; j < Int32.Parse(nCount.ToString()); j++)
                            {
                                objAccRept = AccOper.GetPorperty (objCons,"Item", new object[]{j });

                                object obType = AccOper.GetPorperty(objAccRept, "ControlType");

                                string temCons = AccOper.GetPorperty(objAccRept,"Name").ToString().ToUpper();


                                // For reports the ControlType value is read but not compared, so
                                // controlType and checkType have no effect here.
                                if (temCons == Morelist[2].ToString().Trim().ToUpper())
                                {
                                        strConName = temCons;
                                        objAccCons = objAccRept;
                                }
                            }
                        }



                    }



                }
                // These messages only log. The return value alone tells the caller whether the
                // lookup worked. A missing form leaves the control name empty too, so both
                // messages are written.
                if (string.IsNullOrEmpty(strFrmName))
                {
                    Loger.LogNote("约定[ " + ConventionName + " ]命令找不到要评分的窗体或报表" + "\r\n题面要求操作：窗体或报表名称为" + Morelist[1].ToString() + "\r\n用户实际操作：未设置或错误的设置\r\n");

                }
                if (string.IsNullOrEmpty(strConName))
                {
                    Loger.LogNote("约定[ " + ConventionName + " ]命令要评分的窗体或报表上找不到要评的控件" + "\r\n题面要求操作：控件名称为" + Morelist[2].ToString() + "\r\n用户实际操作：未设置或错误的设置\r\n");

                }
                // The control found, or null. Access is left running either way, and quitting is
                // the caller's job through its ref variable.
                return objAccCons;


            }
            catch (Exception ex)
            {
                // Rethrows to the caller, whose catch logs the message and returns 0.
                throw (ex);
            }
            finally
            {
                // Clears only the local references. AccOper is not quit here, since the caller
                // still uses it to read the returned control.
                objCon = null;

                objCons = null;

                objAccRept = null;
                objAccRepts = null;

                objAccForm = null;
            }
        }

        /// <summary>
        /// Maps TextAlign codes 0 to 3 to the names used in log messages. Any other code gives an
        /// empty string.
        /// </summary>
        private string GetTextAlignName( int intPar)
        {
            string strAlign = string.Empty;
            switch (intPar)
            {
                case 0: strAlign = "常规"; break;
                case 1: strAlign = "左对齐"; break;
                case 2: strAlign = "居中"; break;
                case 3: strAlign = "右对齐"; break;
                default: break;
            }

            return strAlign;
        }

        /// <summary>
        /// Maps ScrollBars codes 0 to 3 to the text used in log messages. Other codes give an empty
        /// string.
        /// </summary>
        private string GetScrollBarStyle(int intPar)
        {
            string strTemp = string.Empty;
            switch (intPar)
            {
                case 0: strTemp = "不显示"; break;
                case 1: strTemp = "显示水平滚动条"; break;
                case 2: strTemp = "显示垂直滚动条"; break;
                case 3: strTemp = "都显示"; break;
                default: break;
            }

            return strTemp;
        }
        /// <summary>
        /// Replaces only the first occurrence: ReplaceStr("a=b=c", "=", "") gives "ab=c". "^p" in
        /// either argument stands for CRLF. Text without a match is returned unchanged, and an
        /// empty search string matches at position 0, so the replacement is put in front.
        /// </summary>
        private string ReplaceStr(string pStrTotalStr, string pStrFindStr, string pStrReplStr)
        {


            int nLocal = 0;
            string[] strArray = new string[2];

            if (pStrFindStr == "^p") pStrFindStr = "\r\n";
            if (pStrReplStr == "^p") pStrReplStr = "\r\n";

            // IndexOf finds the first occurrence, and the text after it is copied unchanged, so
            // later occurrences stay in place.
            nLocal = pStrTotalStr.IndexOf(pStrFindStr);

            if (nLocal > -1)
            {
                strArray[0] = pStrTotalStr.Substring(0, nLocal);

                strArray[1] = pStrTotalStr.Substring(nLocal + pStrFindStr.Length, pStrTotalStr.Length - nLocal - pStrFindStr.Length);

                pStrTotalStr = strArray[0] + pStrReplStr + strArray[1];
            }

            return pStrTotalStr;

        }

        /// <summary>
        /// Checks the caption and the event settings (after and before update, click, double click,
        /// enter, exit, focus, key, mouse and updated) of a control found by name through
        /// OpenDatabaseToOperate. Each event property's text is compared trimmed and case-sensitive
        /// with the expected macro, procedure or function entry.
        /// </summary>
        public int CheckConEvent(WyAccessCom wyc)
        {
            object objconItem = null;

            AccessOperate AccOper = null;
            string strFullName = Path.Combine(wyc.TestPath, wyc.DbName);

            #region  "判断出入标志位是否正确"

            // This check requires at least four MoreLst items, one more than the other control
            // checks.
            if (wyc.MoreLst.Count < 4)
            {
                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令项数不符合要求，该约定应该包含7项,而实际则包含[" + wyc.MoreLst.Count + "]项\r\n");
                return 0;
            }

            //至少应该2行

            if (wyc.RowLst.Count < 1)
            {
                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令行数不符合要求，该约定应该至少包含两行,而实际则包含[" + (wyc.RowLst.Count+1) + "]行\r\n");
                return 0;
            }



            #endregion

            try
            {

                // The lookup is by name only. A null control has already been logged, and finally
                // quits the Access instance assigned through the ref variable.
                objconItem = OpenDatabaseToOperate(wyc.MoreLst, wyc.ConventionName, 109, strFullName, false, ref AccOper);
                if (objconItem == null) return 0;

                #region "判断每一个属性是否正确"

                for (int i = 0; i < wyc.RowLst.Count; i++)
                {

                    string[] strSetRow = wyc.RowLst[i].ToString().Split(new char[] { '=' });

                    if (strSetRow.Length == 2)
                    {
                        string strSetFunc = strSetRow[0].ToLower();

                        // There is no default branch: an unrecognised key matches no case, the
                        // loop simply goes on, and it never fails the check.
                        switch (strSetFunc)
                        {
                            case "caption":
                                {
                                    // The caption is trimmed on both sides and compared
                                    // case-sensitively.
                                    object objstr = AccOper.GetPorperty(objconItem, "Caption");

                                    if (objstr.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断标题有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "afterupdate":
                                {
                                    // Each event case reads the property of the same name and
                                    // compares its trimmed text with the expected value. The same
                                    // message is used for every event.
                                    object objstr = AccOper.GetPorperty(objconItem, "AfterUpdate");

                                    if (objstr.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断宏名、事件过程或函数有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "beforeupdate":
                                {
                                    object objstr = AccOper.GetPorperty(objconItem, "BeforeUpdate");

                                    if (objstr.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断宏名、事件过程或函数有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "onclick":
                                {
                                    object objstr = AccOper.GetPorperty(objconItem, "OnClick");

                                    if (objstr.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断宏名、事件过程或函数有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "ondblclick":
                                {
                                    object objstr = AccOper.GetPorperty(objconItem, "OnDblClick");

                                    if (objstr.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断宏名、事件过程或函数有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "onenter":
                                {
                                    object objstr = AccOper.GetPorperty(objconItem, "OnEnter");

                                    if (objstr.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断宏名、事件过程或函数有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "onexit":
                                {
                                    object objstr = AccOper.GetPorperty(objconItem, "OnExit");

                                    if (objstr.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断宏名、事件过程或函数有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "ongotfocus":
                                {
                                    object objstr = AccOper.GetPorperty(objconItem, "OnGotFocus");

                                    if (objstr.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断宏名、事件过程或函数有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "onkeydown":
                                {
                                    object objstr = AccOper.GetPorperty(objconItem, "OnKeyDown");

                                    if (objstr.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断宏名、事件过程或函数有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "onkeyup":
                                {
                                    object objstr = AccOper.GetPorperty(objconItem, "OnKeyUp");

                                    if (objstr.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断宏名、事件过程或函数有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "onkeypress":
                                {
                                    object objstr = AccOper.GetPorperty(objconItem, "OnKeyPress");

                                    if (objstr.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断宏名、事件过程或函数有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "onlostfocus":
                                {
                                    object objstr = AccOper.GetPorperty(objconItem, "OnLostFocus");

                                    if (objstr.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断宏名、事件过程或函数有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "onmousedown":
                                {
                                    object objstr = AccOper.GetPorperty(objconItem, "OnMouseDown");

                                    if (objstr.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断宏名、事件过程或函数有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "onmousemove":
                                {
                                    object objstr = AccOper.GetPorperty(objconItem, "OnMouseMove");

                                    if (objstr.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断宏名、事件过程或函数有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "onmouseup":
                                {
                                    object objstr = AccOper.GetPorperty(objconItem, "OnMouseUp");

                                    if (objstr.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断宏名、事件过程或函数有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }                            
                            case "onupdated":
                                {
                                    object objstr = AccOper.GetPorperty(objconItem, "OnUpdated");

                                    if (objstr.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断宏名、事件过程或函数有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }


                        }
                    }

                    else
                    {

                        // A line that is not exactly key=value fails the check, and the raw line
                        // is logged.
                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令属性有误，属性内容为：" + wyc.RowLst[i].ToString() + "\r\n");
                        return 0;
                    }

                }

                #endregion
            }
            catch (Exception ex)
            {
                // Any automation or parse error ends the check with 0 after logging the outer
                // message.
                Loger.LogNote("异常错误：" + ex.Message + "\r\n");
                 return 0;
            }
            finally
            {
                // Releases the control, quits Access if it was started and forces a collection.
                objconItem = null;

                if (AccOper != null)
                {
                    AccOper.Quit();
                }

                AccOper = null;

                GC.Collect();
            }

            return wyc.QValue;
        }

        /// <summary>
        /// Checks font name, size, weight, italic, underline, caption and colours of a control
        /// found by name through OpenDatabaseToOperate without type checking. Keys not listed are
        /// skipped without failing.
        /// </summary>
        public int CheckConFont(WyAccessCom wyc)
        {
            object objconItem = null;

            AccessOperate AccOper = null;

            string strFullName = Path.Combine(wyc.TestPath, wyc.DbName);

            #region  "判断出入标志位是否正确"

            //应该包含3项

            if (wyc.MoreLst.Count < 3)
            {
                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令项数不符合要求，该约定应该包含7项,而实际则包含[" + wyc.MoreLst.Count + "]项\r\n");
                return 0;
            }

            //至少应该2行

            if (wyc.RowLst.Count < 1)
            {
                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令行数不符合要求，该约定应该至少包含两行,而实际则包含[" + (wyc.RowLst.Count + 1) + "]行\r\n");
                return 0;
            }



            #endregion

            try
            {

                // A null control has already been logged by OpenDatabaseToOperate. The instance it
                // created is quit in finally.
                objconItem = OpenDatabaseToOperate(wyc.MoreLst, wyc.ConventionName, 109, strFullName, false, ref AccOper);

                if (objconItem == null) return 0;

                #region "判断每一个属性是否正确"

                for (int i = 0; i < wyc.RowLst.Count; i++)
                {

                    string[] strSetRow = wyc.RowLst[i].ToString().Split(new char[] { '=' });

                    if (strSetRow.Length == 2)
                    {
                        string strSetFunc = strSetRow[0].ToLower();

                        switch (strSetFunc)
                        {
                            case "fontname":
                                {
                                    // FontName is compared trimmed and case-sensitive.
                                    object objstr = AccOper.GetPorperty(objconItem, "FontName");

                                    if (objstr.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断字体名称有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "fontsize":
                                {
                                    // FontSize and FontWeight are compared as integers, so a
                                    // fractional or non-numeric text on either side throws and the
                                    // catch returns 0.
                                    object objstr = AccOper.GetPorperty(objconItem, "FontSize");

                                    if (Int32.Parse(objstr.ToString().Trim()) == Int32.Parse(strSetRow[1].Trim()))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断字号有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "fontweight":
                                {
                                    object objstr = AccOper.GetPorperty(objconItem, "FontWeight");

                                    if (Int32.Parse(objstr.ToString().Trim()) == Int32.Parse(strSetRow[1].Trim()))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断字样有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "fontitalic":
                                {
                                    // FontItalic is compared as text with no 0/1 mapping, unlike
                                    // underline below, so the expected value must match the
                                    // property's own text.
                                    object objstr = AccOper.GetPorperty(objconItem, "FontItalic");

                                    if (objstr.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断斜体有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "underline":
                                {
                                    object objstr = AccOper.GetPorperty(objconItem, "FontUnderline");
                                    // Only "1" means underlined, and any other expected text means
                                    // not underlined. The property text must parse with
                                    // Boolean.Parse, which accepts "True" or "False" in any case.
                                    bool blnExpected = strSetRow[1].Trim() == "1" ? true : false;
                                    if (Boolean.Parse( objstr.ToString().Trim()) == blnExpected)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断下划线有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }

                            case "caption":
                                {
                                    object objstr = AccOper.GetPorperty(objconItem, "Caption");

                                    if (objstr.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断标题有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "forecolor":
                                {
                                    // ForeColor and BackColor are compared as trimmed text, so the
                                    // expected colour must use the same digits as the property's
                                    // text.
                                    object objstr = AccOper.GetPorperty(objconItem, "ForeColor");

                                    if (objstr.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断标题有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "backcolor":
                                {
                                    object objstr = AccOper.GetPorperty(objconItem, "BackColor");

                                    if (objstr.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断标题有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objstr.ToString() + "\r\n");
                                        return 0;
                                    }
                                }                              


                        }
                    }

                    else
                    {

                        // A line without exactly one '=' fails the check as it stands.
                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令属性有误，属性内容为：" + wyc.RowLst[i].ToString() + "\r\n");
                        return 0;
                    }

                }

                #endregion
            }
            catch (Exception ex)
            {
                // Errors raised by any line end the check here with 0.
                Loger.LogNote("异常错误：" + ex.Message + "\r\n");
                 return 0;
            }
            finally
            {
                // Releases the control, quits Access if it was started and forces a collection.
                objconItem = null;

                if (AccOper != null)
                {
                    AccOper.Quit();
                }

                AccOper = null;

                GC.Collect();
            }

            return wyc.QValue;
        }

        #region  "判断模块代码"


        /// <summary>
        /// Checks a report's own properties. MoreLst[0] is the report name; for group checks
        /// MoreLst[1] is the expected GroupOn value, MoreLst[2] and MoreLst[3] are 1 or 0 for group
        /// header and footer, and MoreLst[4] is an optional GroupInterval. The report is opened and
        /// taken from Reports by name, then every RowLst line is checked against it. ORDERBY and
        /// GROUPON probe GroupLevel entries 0 to 9, and other keys go to the Properties collection.
        /// </summary>
        public int CheckReportSet(WyAccessCom wyc)
        {
            #region  "变量声明"


            string strRit = string.Empty;
            string strFor = string.Empty;
            string strErr = string.Empty;

            #endregion

            #region  "变量定义"

            AccessOperate AccOper = null;

            string strFullName = Path.Combine(wyc.TestPath, wyc.DbName);
            #endregion

            #region  "判断出入标志位是否正确"
            // Only the report name is required up front. The group checks read further items only
            // when they are reached.
            if (wyc.MoreLst.Count < 1)
            {
                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令项数不符合要求，该约定应该包含5项,而实际则包含[" + wyc.MoreLst.Count + "]项\r\n");
                return 0;
            }

            //至少应该2行

            if (wyc.RowLst.Count < 1)
            {
                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令行数不符合要求，该约定应该至少包含两行,而实际则包含[" + (wyc.RowLst.Count+ 1) + "]行\r\n");
                return 0;
            }
            #endregion

            object objAccRepts = null;
            object objAccCons = null;
            object objAccCon = null;

            try
            {
                #region  "Access操作开始"


                // This method opens Access itself, since it works on a report rather than on one
                // control. Finally quits it on every exit from the try.
                AccOper = new AccessOperate(strFullName);

                //---开始执行代码，查找当期类型的报表---//
                object AllRepts = AccOper.GetPorperty(AccOper.AccDBs, "AllReports");

                object countrpts = AccOper.GetPorperty(AllRepts, "Count");

                // A database with no reports fails at once, and nothing is logged for this case.
                if (int.Parse(countrpts.ToString()) == 0) return 0;

                // Records whether a report with the required name exists; this is tested after the
                // loop.
                bool blnFound = false;

                for (int i = 0; i < int.Parse(countrpts.ToString()); i++)
                {
                    objAccRepts = AccOper.GetPorperty(AllRepts, "Item", new object[] { i });

                    // Report names are trimmed and upper-cased on both sides before comparing.
                    string temp = AccOper.GetPorperty(objAccRepts, "Name").ToString().Trim().ToUpper();

                    if (temp == wyc.MoreLst[0].ToString().Trim().ToUpper())
                    {
                        blnFound = true;

                        object objdocmd = AccOper.GetPorperty(AccOper.AccApp, "DoCmd");

                        //必须得先开启报表
                        AccOper.CallMethod(objdocmd, "OpenReport", new object[] { temp, 1 });

                        // The AllReports entry is replaced by the open report fetched by name, so
                        // every property read below goes to the open report.
                        objAccRepts = AccOper.GetPorperty(AccOper.AccApp, "Reports", new object[] { temp });

                        #region "判断每一个属性是否正确"
                        for (int j = 0; j < wyc.RowLst.Count; j++)
                        {
                            
                            string[] strSetRow = wyc.RowLst[j].ToString().Split(new char[] { '=' });

                        
                            if (strSetRow.Length == 2)
                            {
                                // Keys are upper-cased; the value keeps its case until each case
                                // normalises it.
                                string strSetFunc = strSetRow[0].ToUpper();
                                switch (strSetFunc)
                                {
                                    case "CAPTION":
                                        {
                                            // The report caption is compared trimmed and
                                            // case-insensitive.
                                            object getvalue = AccOper.GetPorperty (objAccRepts,"Caption");

                                            if (getvalue.ToString().Trim().ToUpper() == strSetRow[1].Trim().ToUpper())
                                            {
                                                continue;
                                            }
                                            else
                                            {
                                                strErr = "报表标题设置错误";

                                                strRit = strSetRow[1];
                                                strFor = getvalue.ToString();
                                                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErr + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");

                                                return 0;
                                            }
                                        }
                                    case "PAGEHEADER":
                                        {
                                            // PageHeader and PageFooter are compared as integers;
                                            // non-numeric text throws and the outer catch returns
                                            // 0.
                                            object getvalue = AccOper.GetPorperty(objAccRepts, "PageHeader");

                                            if (Int32.Parse(getvalue.ToString()) == Int32.Parse(strSetRow[1]))
                                            {
                                                continue;
                                            }
                                            else
                                            {
                                                strErr = "报表页面页眉页脚设置错误";

                                                strRit = strSetRow[1];
                                                strFor = getvalue.ToString();
                                                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErr + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");

                                                return 0;
                                            }
                                        }
                                    case "PAGEFOOTER":
                                        {
                                            object getvalue = AccOper.GetPorperty(objAccRepts, "PageFooter");

                                            if (Int32.Parse(getvalue.ToString()) == Int32.Parse(strSetRow[1]))
                                            {
                                                continue;
                                            }
                                            else
                                            {
                                                strErr = "报表页面页眉页脚设置错误";

                                                strRit = strSetRow[1];
                                                strFor = getvalue.ToString();
                                                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErr + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");

                                                return 0;
                                            }
                                        }
                                    case "GRIDX":
                                        {
                                            // GridX and GridY are compared as integers, and both
                                            // values are logged as they are.
                                            object getvalue = AccOper.GetPorperty(objAccRepts, "GridX");

                                            if (Int32.Parse(getvalue.ToString()) == Int32.Parse(strSetRow[1]))
                                            {
                                                continue;
                                            }
                                            else
                                            {
                                                strErr = "网格线的X坐标设置错误";

                                                strRit = strSetRow[1];
                                                strFor = getvalue.ToString();
                                                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErr + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");

                                                return 0;
                                            }
                                        }
                                    case "GRIDY":
                                        {
                                            object getvalue = AccOper.GetPorperty(objAccRepts, "GridY");

                                            if (Int32.Parse(getvalue.ToString()) == Int32.Parse(strSetRow[1]))
                                            {
                                                continue;
                                            }
                                            else
                                            {
                                                strErr = "网格线的Y坐标设置错误";

                                                strRit = strSetRow[1];
                                                strFor = getvalue.ToString();
                                                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErr + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");

                                                return 0;
                                            }
                                        }

                                    case "ORDERBY":
                                        {
                                            AccOper.CallMethod(objdocmd, "OpenReport", new object[] { wyc.MoreLst[0].ToString().Trim().ToUpper(), 1 });
                                            
                                            // A word "ASC" after a field name is removed from the
                                            // upper-cased value, so an ascending key is just the
                                            // field name. Keys are separated by ',' and trimmed.
                                            // Inside a key, '#' stands for a comma. For example,
                                            // "NAME, AGE DESC" gives the keys "NAME" and "AGE DESC".
                                            strSetRow[1] = Regex.Replace(strSetRow[1].ToUpper(), @"\s+ASC\b", "");
                                            string[] orderby = strSetRow[1].Split(',');


                                            for (int m = 0; m < orderby.Length; m++)
                                            {
                                                orderby[m] = orderby[m].Replace("#", ",").Trim();
                                            }
                                            // strRit keeps the normalised expected text
                                            // (upper-cased, with ASC removed) for any failure
                                            // message in this case.
                                            strErr = "报表排序依据设置错误";
                                            strRit = strSetRow[1];
                                            strFor = "设置错误或未设置";
                                            // Counts how many expected sort keys were confirmed.
                                            // The line passes only when this count reaches
                                            // orderby.Length.
                                            int count = 0;

                                            try
                                            {
                                                // Group levels are probed by index 0 to 9. The empty
                                                // catch below ends probing when reading a level
                                                // fails, and keeps the count reached so far.
                                                for (int m = 0; m <= 9; m++)
                                                {
                                                    objAccCons = AccOper.GetPorperty(objAccRepts,"GroupLevel", new object[]{ m});
                                                    // A null level ends the search with a failure, even
                                                    // if some keys were already confirmed.
                                                    if (objAccCons == null)
                                                    {
                                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErr + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");

                                                        return 0;   // 因为后续的不再有排序了
                                                    }

                                                    // Each level is tested against every expected key by
                                                    // substring: the level's ControlSource must contain
                                                    // the key's field name. A key "AGE DESC" matches a
                                                    // source "=[AGE]".
                                                    for (int n = 0; n < orderby.Length; n++)
                                                    {
                                                        object objgetvalue = AccOper.GetPorperty(objAccCons, "ControlSource");

                                                        if (objgetvalue.ToString().ToUpper().IndexOf(orderby[n].Split(' ')[0].Trim().ToUpper()) > -1)
                                                        {
                                                            // GroupOn, header and footer are checked when
                                                            // all three are given.
                                                            if (wyc.MoreLst.Count > 3)
                                                            {
                                                                object fieldvalue = AccOper.GetPorperty(objAccCons, "GroupOn");
                                                                object GroupHeadervalue  = AccOper.GetPorperty(objAccCons, "GroupHeader");
                                                                object GroupFootervalue= AccOper.GetPorperty(objAccCons, "GroupFooter");

                                                                string GroupHeaderstr = int.Parse(wyc.MoreLst[2].ToString()) == 1 ? "true" : "false";
                                                                string GroupFooterstr = int.Parse(wyc.MoreLst[3].ToString()) == 1 ? "true" : "false";

                                                                if (fieldvalue.ToString() != wyc.MoreLst[1].ToString() 
                                                                    || GroupHeadervalue.ToString().ToLower() != GroupHeaderstr
                                                                    || GroupFootervalue.ToString().ToLower() != GroupFooterstr)
                                                                {
                                                                    Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErr + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");

                                                                    return 0;
                                                                }
                                                            }
                                                            // SortOrder decides the direction. A key with no
                                                            // space (ascending) needs False, a key whose second
                                                            // word is DESC needs True, and any other result
                                                            // fails the line.
                                                            object SortOrder = AccOper.GetPorperty(objAccCons,"SortOrder");
  

                                                            if (orderby[n].Trim().IndexOf(' ') < 0 && (Boolean.Parse(SortOrder.ToString())) == false)
                                                            {
                                                                // break leaves the key loop after the first key that
                                                                // this level satisfies, so one level counts at most
                                                                // once.
                                                                count++;
                                                                break;
                                                            }
                                                            else if (orderby[n].Split(' ')[1].Trim().ToUpper() == "DESC" && (Boolean.Parse(SortOrder.ToString())) == true)
                                                            {
                                                                count++;
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErr + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");

                                                                return 0;
                                                            }
                                                        }
                                                    }
                                                    objAccCons = null;
                                                    // Once all keys are confirmed, probing stops before
                                                    // the remaining levels.
                                                    if (count == orderby.Length)
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                            catch
                                            {

                                            }
                                            // When no group level matched, the report's OrderBy
                                            // property is tried instead. Each key is compared with
                                            // the whole OrderBy text, trimmed and
                                            // case-insensitive, so a single key "NAME" passes when
                                            // OrderBy is "name".
                                            if (count == 0)
                                            {
                                                for (int m = 0; m < orderby.Length; m++)
                                                {
                                                    // The report is fetched again by name on each pass
                                                    // before OrderBy is read.
                                                    objAccRepts = AccOper.GetPorperty(AccOper.AccApp, "Reports", new object[] { wyc.MoreLst[0].ToString().Trim().ToUpper() });

                                                    object objgetvalue = AccOper.GetPorperty(objAccRepts, "OrderBy");

                                                    if (objgetvalue.ToString().Trim().ToUpper() == orderby[m].Trim().ToUpper())
                                                    {
                                                        count++;
                                                    }
                                                }
                                            }
                                            if (count == orderby.Length)
                                            {
                                                continue;
                                            }
                                            else
                                            {
                                                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErr + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");

                                                return 0;
                                            }
                                        }
                                    case "GROUPON":
                                        {
                                            // GROUPON uses the same upper-casing and ASC removal
                                            // as ORDERBY, but takes the whole value as one field.
                                            strSetRow[1] = Regex.Replace(strSetRow[1].ToUpper(), @"\s+ASC\b", "");


                                            int count = 0;
                                            strErr = "报表分组依据设置错误";
                                            strRit = strSetRow[1];
                                            strFor = "设置错误或未设置";

                                            bool blnMatched = false;

                                            try
                                            {
                                                // Levels are probed from 0 to 9 until one has the
                                                // expected field as its ControlSource.
                                                for (int m = 0; m <= 9; m++)
                                                {
                                                    objAccCons = AccOper.GetPorperty(objAccRepts,"GroupLevel", new object[]{ m});
                                                    object objgetval = AccOper.GetPorperty(objAccCons,"ControlSource");


                                                    // The source matches when it equals the expected
                                                    // field or "=" followed by it, case-insensitive. An
                                                    // expected "CITY" matches "City" and "=City".
                                                    if (objgetval.ToString().ToUpper() == ("=" + strSetRow[1].ToUpper()) || objgetval.ToString().ToUpper() == strSetRow[1].ToUpper())
                                                    {
                                                        object fieldvalue = AccOper.GetPorperty(objAccCons, "GroupOn");
                                                        object GroupHeadervalue = AccOper.GetPorperty(objAccCons, "GroupHeader");
                                                        object GroupFootervalue = AccOper.GetPorperty(objAccCons, "GroupFooter");

                                                        // MoreLst[2] and MoreLst[3] give 1 for a header or
                                                        // footer required and anything else for none; they
                                                        // are compared with the lower-cased property text.
                                                        string GroupHeaderstr = int.Parse(wyc.MoreLst[2].ToString()) == 1 ? "true" : "false";
                                                        string GroupFooterstr = int.Parse(wyc.MoreLst[3].ToString()) == 1 ? "true" : "false";

                                                        if (fieldvalue.ToString() == wyc.MoreLst[1].ToString() && GroupHeadervalue.ToString().ToLower() == GroupHeaderstr && GroupFootervalue.ToString ().ToLower() == GroupFooterstr)
                                                        {
                                                            // With a fifth MoreLst item, GroupInterval must also
                                                            // equal it as text.
                                                            if (wyc.MoreLst.Count > 4)
                                                            {
                                                                if (AccOper.GetPorperty(objAccCons, "GroupInterval").ToString() != wyc.MoreLst[4].ToString())
                                                                {
                                                                    Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErr + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");

                                                                    return 0;
                                                                }
                                                                count++;
                                                                blnMatched = true;
                                                                break;
                                                            }
                                                            count++;
                                                            blnMatched = true;
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            // A level whose source matches but whose GroupOn,
                                                            // header or footer differ fails at once, and later
                                                            // levels are not tried.
                                                            Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErr + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");

                                                            return 0;
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // An error while probing levels is ignored once a
                                                // matching level was recorded. Before a match it is
                                                // rethrown to the outer catch, and the check returns
                                                // 0.
                                                if (!blnMatched)
                                                {
                                                    throw ex;
                                                }
                                            }
                                            continue;
                                        }
                                    default:
                                        {
                                            // Any other key names an item of the report's
                                            // Properties collection. Its Value is compared trimmed
                                            // and case-insensitive.
                                            objAccCon = AccOper.GetPorperty(objAccRepts, "Properties", new object[] { strSetRow[0].ToUpper() });
                                            object objgetvalue = AccOper.GetPorperty(objAccCon, "Value");
                                            if (objgetvalue.ToString().Trim().ToUpper() == strSetRow[1].Trim().ToUpper())
                                            {
                                                continue;
                                            }
                                            else
                                            {
                                                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令属性设置错误\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objgetvalue.ToString() + "\r\n");
                                                return 0;
                                            }

                                        }

                                }

                            }
                            else
                            {
                                // A line that is not exactly key=value fails the check and is
                                // logged as it stands.
                                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令属性有误，属性内容为：" + wyc.RowLst[j].ToString() + "\r\n");
                                return 0;
                            }
                        }

                        #endregion
                        // The report search stops after the named report has been checked, so the
                        // loop does not go on to later reports.
                        break;
                    }


                }

                // No report with the required name was found, so the check fails with a message.
                if (!blnFound)
                {
                    Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令未找到报表：" + wyc.RowLst[0].ToString() + "\r\n");
                    return 0;
                }
                #endregion
            }
            catch (Exception ex)
            {
                // The inner exception message is logged when there is one, otherwise the
                // exception's own message.
                Loger.LogNote("异常错误：" + (ex.InnerException == null ? ex.Message : ex.InnerException.Message) + "\r\n");
                return 0;
            }
            finally
            {
                // Clears the report and group references, quits Access and forces a collection.
                objAccCons = null;
                objAccCon = null;
                objAccRepts = null;
                if (AccOper != null)
                {
                    AccOper.Quit();
                }

                AccOper = null;

                GC.Collect();
            }

            return wyc.QValue;
        }

        /// <summary>
        /// Checks special effect, border style, colour, width and caption of a control found by
        /// name through OpenDatabaseToOperate without type checking. Keys not listed are skipped.
        /// </summary>
        public int CheckConBorder(WyAccessCom wyc)
        {
            object objAccCon = null;
            AccessOperate AccOper = null;

            #region  "判断出入标志位是否正确"
            //应该包含3项

            string strFullName = Path.Combine(wyc.TestPath, wyc.DbName);

            if (wyc.MoreLst.Count < 3)
            {
                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令项数不符合要求，该约定应该包含7项,而实际则包含[" + wyc.MoreLst.Count + "]项\r\n");
                return 0;
            }

            //至少应该2行

            if (wyc.RowLst.Count < 1)
            {
                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令行数不符合要求，该约定应该至少包含两行,而实际则包含[" + (wyc.RowLst.Count + 1) + "]行\r\n");
                return 0;
            }

          


            #endregion

            try
            {
                // A null result has already been logged by OpenDatabaseToOperate. Finally quits
                // the instance it created.
                objAccCon=  OpenDatabaseToOperate(wyc.MoreLst, wyc.ConventionName, 109, strFullName, false, ref AccOper);
                if (objAccCon == null) return 0;

                #region "判断每一个属性是否正确"

                for (int i = 0; i < wyc.RowLst.Count; i++)
                {

                    string[] strSetRow = wyc.RowLst[i].ToString().Split(new char[] { '=' });

                    if (strSetRow.Length == 2)
                    {
                        string strSetFunc = strSetRow[0].ToLower();

                        switch (strSetFunc)
                        {
                            case "specialeffect":
                                {
                                    // SpecialEffect, BorderStyle and BorderWidth are compared as
                                    // integers on both sides, so "01" equals "1".
                                    object objgetvalue = AccOper.GetPorperty(objAccCon,"SpecialEffect");

                                    if (Int32.Parse(objgetvalue.ToString().Trim()) == Int32.Parse( strSetRow[1].Trim()))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断特殊效果有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objgetvalue.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "borderstyle":
                                {
                                    object objgetvalue = AccOper.GetPorperty(objAccCon, "BorderStyle");
                                    if (Int32.Parse(objgetvalue.ToString().Trim()) == Int32.Parse(strSetRow[1].Trim()))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断边框样式有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objgetvalue.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "bordercolor":
                                {
                                    // BorderColor is compared as trimmed text rather than as a
                                    // number.
                                    object objgetvalue = AccOper.GetPorperty(objAccCon, "BorderColor");
                                    if (objgetvalue.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断边框的颜色有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objgetvalue.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "borderwidth":
                                {
                                    object objgetvalue = AccOper.GetPorperty(objAccCon, "BorderWidth");
                                    if (Int32.Parse(objgetvalue.ToString().Trim()) == Int32.Parse(strSetRow[1].Trim()))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断边框的宽度有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objgetvalue.ToString() + "\r\n");
                                        return 0;
                                    }
                                }
                            case "caption":
                                {
                                    // Caption is compared trimmed and case-sensitive.
                                    object objgetvalue = AccOper.GetPorperty(objAccCon, "Caption");
                                    if (objgetvalue.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令判断标题有误" + "\r\n题面要求操作：" + strSetRow[1] + "\r\n用户实际操作：" + objgetvalue.ToString() + "\r\n");
                                        return 0;
                                    }
                                }


                        }
                    }

                    else
                    {

                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令属性有误，属性内容为：" + wyc.RowLst[i].ToString() + "\r\n");
                        return 0;
                    }

                }

                #endregion
            }
            catch (Exception ex)
            {
                // The inner exception message is preferred when present.
                Loger.LogNote("异常错误：" + (ex.InnerException == null ? ex.Message : ex.InnerException.Message) + "\r\n");
                 return 0;
            }
            finally
            {
                // Releases the control, quits Access if it was started and forces a collection.
                objAccCon = null;
                if (AccOper != null)
                {
                    AccOper.Quit();
                }
             

                AccOper = null;

                GC.Collect();
            }

            return wyc.QValue;
        }

        /// <summary>
        /// Checks VBA code. MoreLst[0] is the form name, and its module must exist as component
        /// "Form_&lt;name&gt;". MoreLst[1] is text that the form's code module must contain.
        /// Each RowLst line lists alternatives separated by ';'.
        /// </summary>
        public int CheckConEventCode(WyAccessCom wyc)
        {
            // The chain from the VBE down to one component's code module is kept in locals so that
            // finally can clear each link.
            object conVBE = null;
            object conProj = null;
            object conComs = null;
            object conCom = null;
            object conCodeMod = null;

            bool blnFound = false;
            int formIndex = 0;


            string strFullName = Path.Combine(wyc.TestPath, wyc.DbName);

            #region  "判断出入标志位是否正确"
            // The form name and the text to find are both required before Access is opened.
            if (wyc.MoreLst.Count < 2)
            {
                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令项数不符合要求，该约定应该包含6项,而实际则包含[" + wyc.MoreLst.Count + "]项\r\n");
                return 0;
            }

            //至少应该2行

            if (wyc.RowLst.Count < 1)
            {
                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令行数不符合要求，该约定应该至少包含两行,而实际则包含[" + (wyc.RowLst.Count + 1) + "]行\r\n");
                return 0;
            }


            #endregion

            AccessOperate AccOper = null;
            try
            {

                AccOper = new AccessOperate(strFullName);

                // The VBA project is reached through the application's VBE. VBComponents is
                // indexed from 1, so the loop below runs from 1 to Count.
                conVBE = AccOper.GetPorperty(AccOper.AccApp, "VBE");

                conProj = AccOper.GetPorperty(conVBE, "ActiveVBProject");


                conComs = AccOper.GetPorperty(conProj, "VBComponents");

                object count = AccOper.GetPorperty(conComs, "Count");

                for (int i = 1; i <= int.Parse(count.ToString()); i++)
                {
                    conCom = AccOper.CallMethod(conComs, "Item", new object[] { i });

                    string fromName = AccOper.GetPorperty(conCom,"Name").ToString().ToUpper();

                    // Component names are compared upper-cased, so "Form_Orders" matches
                    // "FORM_ORDERS". If several matched, formIndex would keep the last one.
                    if (fromName == ("Form_" + wyc.MoreLst[0].ToString().Trim()).ToUpper ())
                    {
                        blnFound = true;
                        formIndex = i;
                    }
                }
                if (!blnFound)
                {
                    Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令，该约定要求对" + wyc.MoreLst[0].ToString() + "窗体编写事件，事件该窗体事件不存在\r\n");
                    return 0;
                }

                // The matching component is fetched again by its index, and its code module is
                // searched.
                conCom = AccOper.CallMethod(conComs, "Item", new object[] { formIndex });

                conCodeMod = AccOper.GetPorperty ( conCom,"CodeModule");

                // Find is called with the text from MoreLst[1] and the fixed position and flag
                // arguments shown. Its result is parsed as a boolean from its text.
                bool bresEvent = bool.Parse(AccOper.CallMethod(conCodeMod, "Find", new object[] { wyc.MoreLst[1].ToString(), 1, 1, -1, -1, false, false }).ToString());

                if (bresEvent == false)
                {
                    Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令，该约定要求编写" + wyc.MoreLst[1].ToString() + "事件，实际该事件不存在\r\n");
                    return 0;
                }

                for (int i = 0; i < wyc.RowLst.Count; i++)
                {
                    // blnFound is reused for each line: it is reset before that line's
                    // alternatives are tried.
                    blnFound = false;

                    string[] eventcode = wyc.RowLst[i].ToString().Split(';');

                    for (int j = 0; j < eventcode.Length; j++)
                    {
                        // Every alternative is searched in the form's module found above. The
                        // line passes as soon as one alternative is found.
                        bool bres = bool.Parse(AccOper.CallMethod(conCodeMod, "Find", new object[] { eventcode[j], 1, 1, -1, -1, false, false }).ToString());

                        if (bres == true)
                        {
                            blnFound = true;
                            break;
                        }
                    }
                    // A line where no alternative was found anywhere in the module fails the
                    // check.
                    if (!blnFound)
                    {
                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令，事件代码编写有误\r\n");
                        return 0;
                    }
                }



            }
            catch (Exception ex)
            {
                // Errors from the VBE calls, such as a component without a code module, end the
                // check here.
                Loger.LogNote("异常错误：" + ex.Message + "\r\n");
                 return 0;
            }
            finally
            {
                // Clears every link of the VBE chain, then quits Access and forces a collection.
                conCodeMod = null;
                conCom = null;
                conComs = null;
                conProj = null;
                conVBE = null;


                if (AccOper != null)
                {
                    AccOper.Quit();
                }

                AccOper = null;

                GC.Collect();
            }

            return wyc.QValue;
        }


        /// <summary>
        /// Checks whether a macro named MoreLst[0] exists. With one item the macro must exist. With
        /// a second item "true" or "false" the required existence is given, so ["Macro1", "false"]
        /// passes only when no such macro exists. Every other outcome returns 0 without a log
        /// message.
        /// </summary>
        public int CheckMacroName(WyAccessCom wyc)
        {
            AccessOperate AccOper = null;
            bool blnFound = false;

            string strFullName = Path.Combine(wyc.TestPath, wyc.DbName);
            #region  "判断出入标志位是否正确"

            if (wyc.MoreLst.Count < 1)
            {
                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令项数不符合要求，该约定应该包含5项,而实际则包含[" + wyc.MoreLst.Count + "]项\r\n");
                return 0;
            }



            #endregion

            // Access is opened outside the try, so a failure to open goes to the caller instead of
            // being logged here.
            AccOper = new AccessOperate(strFullName);

            try
            {
                object objmacs = AccOper.GetPorperty(AccOper.AccDBs, "AllMacros");


                object countmacro = AccOper.GetPorperty(objmacs, "Count");

                // All macros are scanned by name, trimmed and case-insensitive. The loop does not
                // stop at the first match.
                for (int i = 0; i < int.Parse(countmacro.ToString()); i++)
                {
                    object objMacro = AccOper.GetPorperty(objmacs, "Item", new object[] { i });

                    if(AccOper.GetPorperty(objMacro,"Name").ToString ().Trim ().ToUpper ()==  wyc.MoreLst[0].ToString().Trim().ToUpper()    )
                    {
                        blnFound = true;
                    }
                }

                if (blnFound)
                {
                    // One item means the macro only has to exist.
                    if (wyc.MoreLst.Count == 1)
                    {
                        // These early returns leave through the finally block, which quits Access.
                        return wyc.QValue;
                    }
                    else if (wyc.MoreLst.Count == 2 && bool.Parse (wyc.MoreLst[1].ToString().Trim()))
                    {
                        return wyc.QValue;
                    }
                }
                else
                {
                    // A missing macro passes only when the second item parses as false. A single
                    // item with no macro falls through to 0.
                    if (wyc.MoreLst.Count == 2 && !bool.Parse(wyc.MoreLst[1].ToString().Trim()))
                    {
                        return wyc.QValue;
                    }
                }


                // On this path Access is quit here and the variable is cleared, so the finally
                // test sees null and does not quit twice.
                AccOper.Quit();
                AccOper = null;

            }
            catch (Exception ex)
            {
                Loger.LogNote("异常错误：" + ex.Message + "\r\n");

                if (AccOper != null)
                {
                    AccOper.Quit();
                }

                AccOper = null;

                return 0;
            }
            finally
            {
                if (AccOper != null)
                {
                    AccOper.Quit();
                }

                AccOper = null;

                GC.Collect();
            }

            // Reached when the macro's existence does not match what was required; nothing is
            // logged for this case.
            return 0;
        }




        #endregion

        #region 判断组合框

        /// <summary>
        /// Checks combo box settings (decimal places, column count, column heads, column widths,
        /// back style, hyperlink, row source and source object) on a control found through
        /// OpenDatabaseToOperate. Type 111 is enforced only when MoreLst has a fourth item. An
        /// empty RowLst is not rejected, so a found control with no lines to check scores
        /// wyc.QValue. Keys not listed fail the check.
        /// </summary>
        public int CheckComboBox(WyAccessCom wyc)
        {
            object obAccCons = null;

            AccessOperate AccOper = null;
            string strErr = string.Empty;
            string strErrMsg = string.Empty;

            string strRit = string.Empty;
            string strFor = string.Empty;


            string strFullName = Path.Combine(wyc.TestPath, wyc.DbName);
            #region  "判断出入标志位是否正确"

            //应该包含3项

            if (wyc.MoreLst.Count < 3)
            {
                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令项数不符合要求，该约定应该包含7项,而实际则包含[" + wyc.MoreLst.Count + "]项\r\n");
                return 0;
            }

            #endregion

            try
            {

                // A fourth MoreLst item turns on the ControlType test in OpenDatabaseToOperate.
                // With only three items, any control with the name is accepted.
                bool checkType = false;
                if (wyc.MoreLst.Count >= 4)
                {
                    checkType = true;
                }

                // A null result has already been logged, and finally quits the instance assigned
                // through the ref variable.
                obAccCons = OpenDatabaseToOperate(wyc.MoreLst, wyc.ConventionName, 111, strFullName, checkType, ref AccOper);


                if (obAccCons == null) return 0;

                #region "判断每一个属性是否正确!"

                for (int i = 0; i < wyc.RowLst.Count; i++)
                {

                    string[] strSetRow = wyc.RowLst[i].ToString().Split(new char[] { '=' });

                    if (strSetRow.Length == 2)
                    {
                        string strSetFunc = strSetRow[0].ToLower();
                        switch (strSetFunc)
                        { 
                            #region "decimal"

                            case "decimal":
                                {
                                    object objValue = AccOper.GetPorperty(obAccCons, "DecimalPlaces");

                                    // DecimalPlaces is compared as an integer, and 255 gets its
                                    // own label in the log on whichever side the else-if reaches
                                    // first.
                                    if (Int32.Parse(objValue.ToString().Trim()) == Int32.Parse(strSetRow[1].Trim()))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        strErr = "组合框的小数位数设置有误";

                                        strRit = strSetRow[1] + "位";
                                        strFor = objValue.ToString() + "位";
                                        if (Int32.Parse(strSetRow[1]) == 255)
                                        {
                                            strRit = "自动";
                                        }
                                        else if (Int32.Parse(objValue.ToString()) == 255)
                                        {
                                            strFor = "自动";
                                        }
                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErr + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");
                                        return 0;
                                    }
                                }
                            #endregion
                            #region "columncount"
                            case "columncount":
                                {
                                    // ColumnCount is compared as an integer, and both values are
                                    // logged with a column unit.
                                    object objValue = AccOper.GetPorperty(obAccCons, "ColumnCount");


                                    if (Int32.Parse(objValue.ToString().Trim()) == Int32.Parse(strSetRow[1].Trim()))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        strErr = "组合框的列数设置有误";

                                        strRit = strSetRow[1] + "列";
                                        strFor = objValue.ToString() + "列";

                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErr + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");
                                        return 0;
                                    }
                                }
                            #endregion
                            #region "columnheader"
                            case "columnheader":
                                {
                                    object objValue = AccOper.GetPorperty(obAccCons, "ColumnHeads");

                                    // The expected 0 or 1 is mapped to "false" or "true" to match
                                    // the lower-cased property text. Other expected text is
                                    // compared trimmed and lower-cased.
                                    if (objValue.ToString().ToLower() != (strSetRow[1] == "0" ? "false" : strSetRow[1]== "1" ? "true" : strSetRow[1].Trim().ToLower()))
                                    {
                                        strErr = "组合框是否显示列标题属性设置有误";
                                        // A non-numeric expected value makes Int32.Parse throw
                                        // here, so the catch returns 0 without this message.
                                        if (Int32.Parse(strSetRow[1]) == 1)
                                        {
                                            strRit = "显示列标题";
                                            strFor = "不显示列标题";

                                        }
                                        else
                                        {
                                            strRit = "不显示列标题";
                                            strFor = "显示列标题";

                                        }


                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErr + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");
                                        return 0;
                                    }
                                    else
                                    {
                                        continue;
                                    }

                                }
                            #endregion
                            #region "columnwidth"

                            case "columnwidth":
                                {
                                    object objValue = AccOper.GetPorperty(obAccCons, "ColumnWidths");

                                    // The whole ColumnWidths text must parse as one integer. Any
                                    // other text throws, and the catch returns 0.
                                    if (Int32.Parse(objValue.ToString().Trim()) == Int32.Parse(strSetRow[1].Trim()))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        strErr = "组合框的列宽属性设置有误";

                                        strRit = strSetRow[1];
                                        strFor = objValue.ToString();

                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErr + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");
                                        return 0;
                                    }
                                }

                            #endregion
                            #region "backstyle"
                            case "backstyle":
                                {
                                    object objValue = AccOper.GetPorperty(obAccCons, "BackStyle");

                                    // BackStyle is compared as an integer; the message covers only
                                    // the two-value case, with 1 and anything else.
                                    if (Int32.Parse(objValue.ToString().Trim()) == Int32.Parse(strSetRow[1].Trim()))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        strErr = "组合框的背景样式设置有误";
                                        if (Int32.Parse(strSetRow[1]) == 1)
                                        {
                                            strRit = "常规";
                                            strFor = "透明";

                                        }
                                        else
                                        {
                                            strRit = "透明";
                                            strFor = "常规";
                                        }

                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErr + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");
                                        return 0;
                                    }
                                }

                            #endregion
                            #region "ishyperlink"
                            case "ishyperlink":
                                {
                                    object objValue = AccOper.GetPorperty(obAccCons, "IsHyperlink");

                                    // If IsHyperlink holds a boolean, Convert.ToInt32 gives 1 or
                                    // 0, so the expected value is written as 1 or 0.
                                    if (Convert.ToInt32(objValue) == Int32.Parse(strSetRow[1].Trim()))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        strErr = "组合框的是否超链接属性设置有误";
                                        if (Int32.Parse (strSetRow [1])== 1)
                                        {
                                            strRit = "是超链接";
                                            strFor = "不是超链接";

                                        }
                                        else
                                        {
                                            strRit = "不是超链接";
                                            strFor = "是超链接";

                                        }

                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErr + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");
                                        return 0;
                                    }
                                }

                            #endregion
                            #region "rowsource"
                            case "rowsource":
                                {

                                    bool blnMatched = false;

                                    // Accepted row sources are separated by '|'. Each is compared
                                    // with the whole RowSource, case-insensitive and without
                                    // trimming, and one match is enough.
                                    string[] strAlternatives = strSetRow[1].Split('|');

                                    object objValue = null;

                                    for (int k = 0; k < strAlternatives.Length; k++)
                                    {
                                        objValue = AccOper.GetPorperty(obAccCons, "RowSource");

                                        if (objValue.ToString().ToUpper() == strAlternatives[k].ToUpper())
                                        {
                                            blnMatched = true;
                                        }
                                    }

                                    if (blnMatched)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        strErr = "组合框的行来源属性设置有误";

                                        strRit = strSetRow[1];
                                        // On failure the log shows the full list of accepted
                                        // sources and the actual RowSource.
                                        strFor = objValue.ToString();

                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErr + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");
                                        return 0;
                                    }
                                }


                            #endregion
                            #region "sourceobject"
                            case "sourceobject":
                                {
                                    object resobj = AccOper.GetPorperty(obAccCons, "SourceObject");

                                    // SourceObject is compared trimmed and case-sensitive.
                                    if (resobj.ToString().Trim() == strSetRow[1].Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        strErr = "控件的源对象属性设置错误";

                                        strRit = strSetRow[1];
                                        strFor = resobj.ToString();

                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErr + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");
                                        return 0;
                                    }

                                }

                            #endregion
                            // An unrecognised key fails the check, and its expected value is
                            // logged.
                            default:
                                {
                                    strErrMsg = "没有找到要评分的数据库，可能是数据库名称未设置或设置有误";
                                    strRit = strSetRow[1];
                                    strFor = "未设置或错误的设置";
                                    Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErrMsg + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");
                                    return 0;
                                }


                        }
                    }

                    else
                    {

                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令属性有误，属性内容为：" + wyc.RowLst[i].ToString() + "\r\n");
                        return 0;
                    }

                }

                #endregion
            }
            catch (Exception ex)
            {
                // Any parse or automation error ends the check with 0.
                Loger.LogNote("异常错误：" + ex.Message + "\r\n");
                 return 0;
            }
            finally
            {
                // Releases the control, quits Access if it was started and forces a collection.
                obAccCons = null;
                if (AccOper != null)
                {
                    AccOper.Quit();
                }
                AccOper = null;

                GC.Collect();
            }

            return wyc.QValue;
        }


        /// <summary>
        /// Grades a fill-in-the-blank task in VBA code. ReadAccessFile returns the module text of
        /// the form or report named in MoreLst[0]. MoreLst[1] is the blank number, MoreLst[2] is
        /// the answer's first line counted below the blank's marker line (default 1), and
        /// MoreLst[4] set to 1 makes the comparison case-insensitive. RowLst lines are joined, and
        /// each block between "#F" and "#N" is one accepted answer. The blank passes if any block
        /// equals the student's lines after spaces, tabs and comments are stripped.
        /// </summary>
        public int CheckProgFill(WyAccessCom wyc)
        {
            long j = 0;
            long lStart = 0;
            string strEdit = string.Empty;
            string strFullName = Path.Combine(wyc.TestPath, wyc.DbName);
            bool blnCaseSensitive = false;
            try
            {

                j = wyc.QValue;

                lStart = 1;
                // The blank number is required. With fewer than two items the check fails before
                // Access is opened.
                if (wyc.MoreLst.Count >= 2)
                {
                    if (IsNumeric(wyc.MoreLst[1].ToString()) == true)
                    {
                        j = Int32.Parse(wyc.MoreLst[1].ToString());
                    }
                    else
                    {
                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令，[" + wyc.MoreLst[1].ToString() + "]判断空的位置取值只能是数字\r\n");
                        return 0;
                    }
                }
                else
                {
                    Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令，约定格式错误\r\n");
                    return 0;
                }

                // The comparison is case-sensitive unless MoreLst[4] says otherwise.
                blnCaseSensitive = true;

                if (wyc.MoreLst.Count >= 5)
                {
                    if (IsNumeric(wyc.MoreLst[4].ToString()) == true)
                    {
                        // blnCaseSensitive true means a case-sensitive comparison. A value of
                        // 1 turns it off, so both sides are upper-cased.
                        blnCaseSensitive = long.Parse(wyc.MoreLst[4].ToString()) == 1 ? false : true;
                    }
                    else
                    {
                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令，[" + wyc.MoreLst[4].ToString() + "]是否区分大小写的取值只能是数字\r\n");
                        return 0;
                    }
                }

                // The database file must exist before ReadAccessFile opens it; otherwise the check
                // fails with the path in the log.
                if (!File.Exists(strFullName))
                {
                    Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令，数据库[" + strFullName + "]未创建\r\n");
                    return 0;
                }


                // The optional start line must be numeric. Without it, the answer starts on the
                // line just after the marker line.
                if (wyc.MoreLst.Count >= 3)
                {
                    if (IsNumeric(wyc.MoreLst[2].ToString()) == true)
                    {
                        lStart = Int32.Parse(wyc.MoreLst[2].ToString());
                    }
                    else
                    {
                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令，[" + wyc.MoreLst[2].ToString() + "]答案开始位置取值只能是数字\r\n");
                        return 0;
                    }
                }

                if (wyc.MoreLst.Count >= 4)
                {
                    if (IsNumeric(wyc.MoreLst[3].ToString()) == true)
                    {
                        Int32.Parse(wyc.MoreLst[3].ToString());
                    }
                    else
                    {
                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令，[" + wyc.MoreLst[3].ToString() + "]参考答案数取值只能是数字\r\n");
                        return 0;
                    }
                }

                #region "第二种模式：代码空判断"

                string strText = string.Empty;
                string strErrMsg = string.Empty;
                string strOrgAns = string.Empty;

                string[] strAnswers;

                bool blnNoMatch = false;


                // Opens and quits its own Access instance. An exception from it, such as no
                // matching component, is caught below and gives 0.
                strText = ReadAccessFile(strFullName, wyc.MoreLst[0].ToString()).Trim();


                if (string.IsNullOrEmpty(strText))
                {
                    Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令，文件[" + wyc.DbName + "]文件内容为空\r\n");
                    return 0;
                }

                // At least three RowLst lines are needed, so that a "#F" line, an answer and a
                // "#N" line can all be present.
                if (wyc.RowLst.Count < 3)
                {
                    Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令行数不符合要求，该约定应该至少包含四行,而实际则包含[" + (wyc.RowLst.Count+1) + "]行\r\n");
                    return 0;
                }

                string strAnswerBlocks = string.Empty;

                blnNoMatch = true;

                // The lines are trimmed and joined with CRLF, with none after the last line, so
                // ["#F", "x = 1", "#N"] becomes "#F\r\nx = 1\r\n#N".
                for (int i = 0; i < wyc.RowLst.Count; i++)
                {
                    if (i == wyc.RowLst.Count - 1)
                    {
                        strAnswerBlocks += wyc.RowLst[i].ToString().Trim();
                    }
                    else
                    {
                        strAnswerBlocks = strAnswerBlocks + wyc.RowLst[i].ToString().Trim() + "\r\n";
                    }
                }

                // The lookbehind and lookahead keep the markers out of each match, and the lazy
                // quantifier stops at the nearest "#N". IgnoreCase also accepts "#f" and "#n". The
                // example above yields "\r\nx = 1\r\n".
                foreach (Match item in Regex.Matches(strAnswerBlocks, "(?<=(#F))[.\\s\\S]*?(?=(#N))", RegexOptions.IgnoreCase))
                {
                    if (item.Value != "")
                    {
                        // TrimStr drops the leading and trailing CRLF, so the block "\r\nx =
                        // 1\r\n" becomes "x = 1".
                        strEdit = TrimStr(item.Value, "\r\n");
                    }

                    if (strEdit == "") continue;

                    // The number of lines in this answer block sets how many student lines are
                    // read for it.
                    strAnswers = Regex.Split(strEdit, "\r\n", RegexOptions.IgnoreCase);

                    // Markers are counted in pairs: blank j starts after marker 2j-1, so blank 1
                    // uses the first "**" and blank 2 the third. A return value of 0 means the
                    // student lines were extracted.
                    if (GetStuModiAns(strText, j * 2 - 1, lStart, strAnswers.Length, ref strOrgAns, ref strErrMsg) == 0)
                    {
                        strOrgAns = TrimNullStr(strOrgAns);
                        // Both sides go through TrimNullStr, so spaces, tabs and trailing comments
                        // do not count. "x = 1 // note" equals "x=1". Upper-casing is applied only
                        // when the comparison is not case-sensitive.
                        if ((blnCaseSensitive ? strOrgAns : strOrgAns.ToUpper()) == (blnCaseSensitive ? TrimNullStr(strEdit) : TrimNullStr(strEdit).ToUpper()))
                        {
                            blnNoMatch = false;
                            break;
                        }
                    }
                }

                // No accepted block matched. The log shows the last block tried and the student's
                // extracted text.
                if (blnNoMatch == true)
                {
                    Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令，" + "第[" + j.ToString() + "]处操作错误\r\n" + "题面要求操作：内容为" + strEdit + "\r\n用户实际操作：内容为" + strOrgAns + "\r\n");
                    return 0;
                }

                #endregion
            }
            catch (Exception ex)
            {
                Loger.LogNote("异常错误：" + ex.Message + "\r\n");
                return 0;
            }
            finally
            {
                // Only a collection is forced here; ReadAccessFile has already quit its own Access
                // instance.
                GC.Collect();
            }


            return wyc.QValue;
        }

        /// <summary>
        /// Accepts an optional leading '-' or '.' followed by digits. It rejects other characters,
        /// empty text, and two '.' or two '-' within a digit run. "12", "-3" and "1.5" pass;
        /// "1.2.3", "abc" and "" fail.
        /// </summary>
        private bool IsNumeric(string strNumber)
        {
            System.Text.RegularExpressions.Regex CharRegex = new System.Text.RegularExpressions.Regex("[^0-9.-]");
            //含有非法字符或为空则返回false
            System.Text.RegularExpressions.Regex PointChar = new System.Text.RegularExpressions.Regex("[0-9]*[.][0-9]*[.][0-9]*");
            System.Text.RegularExpressions.Regex MacroChar = new System.Text.RegularExpressions.Regex("[0-9]*[-][0-9]*[-][0-9]*");
            //. - 含有多"-"或"."则返回false

            string decimalString = "^([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]+$";     //判断小数正则表达式
            string intString = "^([-]|[0-9])[0-9]*$";               //判断整数正则表达式
            System.Text.RegularExpressions.Regex macth = new System.Text.RegularExpressions.Regex("(" + decimalString + ")|(" + intString + ")");       //判断是的是小数还是整数

            // The character and repetition tests run first, and the anchored patterns then check
            // the overall shape.
            if (CharRegex.IsMatch(strNumber) || PointChar.IsMatch(strNumber) || MacroChar.IsMatch(strNumber))
            {
                return false;
            }
            else if (!macth.IsMatch(strNumber))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the full text of the code module of component "Form_&lt;name&gt;" or
        /// "Report_&lt;name&gt;", whichever matches last. The method opens and quits its own Access
        /// instance, and errors are rethrown to the caller.
        /// </summary>
        private string ReadAccessFile(string strFileName, string strForm)
        {
            long rc = 0;
            long i = 0;
            string strCons = string.Empty;
            AccessOperate AccOper = null;
            object conVBE = null;
            object conProj = null;
            object conComs = null;
            object conCom = null;
            object conCodeMod = null;

            try
            {

                AccOper = new AccessOperate(strFileName);

                conVBE = AccOper.GetPorperty(AccOper.AccApp, "VBE");

                conProj = AccOper.GetPorperty(conVBE, "ActiveVBProject");


                conComs = AccOper.GetPorperty(conProj, "VBComponents");

                object count = AccOper.GetPorperty(conComs, "Count");

                // VBComponents is indexed from 1, so the loop runs from 1 to Count and keeps the
                // index of the last component that matches.
                for (int m = 1; m <= int.Parse(count.ToString()); m++)
                {
                    conCom = AccOper.CallMethod(conComs, "Item", new object[] { m });



                    string fromName = AccOper.GetPorperty(conCom,"Name").ToString().ToUpper();

                    if (fromName == ("Form_" + strForm.Trim()).ToUpper() || fromName == ("Report_" + strForm.Trim()).ToUpper())
                    {
                        i = m;
                    }
                }

                // If no component matched, index 0 is passed to Item here.
                conCom = AccOper.CallMethod(conComs, "Item", new object[] { i });
                conCodeMod = AccOper.GetPorperty(conCom, "CodeModule");

                // CountOfLines gives the module's length, so Lines(1, rc) returns every line as
                // one string. GetStuModiAns later splits it on CRLF.
                rc = long.Parse(AccOper.GetPorperty(conCodeMod, "CountOfLines").ToString());

                strCons = AccOper.GetPorperty(conCodeMod, "Lines", new object[] { 1, rc }).ToString();

                return strCons;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                conCodeMod = null;
                conCom = null;
                conComs = null;
                conProj = null;
                conVBE = null;

                if (AccOper != null)
                {
                    AccOper.Quit();
                }

                AccOper = null;
            }
        }

        /// <summary>
        /// Finds the nIndex-th "**" marker in strTxt and moves to the line after it. It then
        /// returns in strAns nLineCnt lines, starting at line nLine of the rest and joined with
        /// CRLF. Returns 0 on success and 2 when a marker or line break is missing or too few lines
        /// remain. Returns 16 with the exception message on an error. For "a\r\n'**\r\nx=1\r\ny=2"
        /// with nIndex 1, nLine 1 and nLineCnt 2, the marker is at 4 and the next CRLF at 6, so the
        /// answer is "x=1\r\ny=2".
        /// </summary>
        private long GetStuModiAns(string strTxt, long nIndex, long nLine, long nLineCnt,
                                   ref string strAns, ref string strErrMsg)
        {
            long itn = 0;

            try
            {
                strAns = ""; strErrMsg = ""; itn = 2;


                //NumIndex = 第几处待修改的部分
                long iStartPos = 0;
                for (long i = 1; i <= nIndex; i++)
                {
                    // Each search starts where the previous marker's line ended, so every marker
                    // is counted once and in order.
                    iStartPos = strTxt.IndexOf("**", (int)iStartPos);
                    if (iStartPos < 0)
                    {
                        strErrMsg = "文件[中未包含第" + nIndex + "个空";
                        return itn;
                    }

                    iStartPos = strTxt.IndexOf("\r\n", (int)iStartPos);
                    if (iStartPos < 0)
                    {
                        strErrMsg = "文件格式出现错误";
                        return itn;
                    }

                    // Skips the CRLF itself, so the next search and the final substring start at
                    // the beginning of the following line.
                    iStartPos = iStartPos + ("\r\n").Length;
                }

                strTxt = strTxt.Substring((int)iStartPos, strTxt.Length - (int)iStartPos);

                string[] strLines = System.Text.RegularExpressions.Regex.Split(strTxt, "\r\n", RegexOptions.IgnoreCase);

                // The start line must exist in the remaining text; otherwise code 2 is returned.
                if (strLines.Length < nLine)
                {
                    strErrMsg = "文件格式出现错误";
                    return itn;
                }

                strAns = "";
                for (long j = 0; j <= nLineCnt - 1; j++)
                {
                    // Lines beyond the end of the text are skipped silently, so a short module
                    // gives a shorter answer rather than an error.
                    if ((strLines.Length > (nLine - 1 + j)))
                    {
                        strAns = (strAns == "" ? strAns : strAns + "\r\n") + strLines[nLine - 1 + j];
                    }
                }

                itn = 0;

                return itn;
            }
            catch (Exception ex)
            {
                itn = 16;
                strErrMsg = ex.Message;
            }

            return itn;
        }

        /// <summary>
        /// If strFind occurs anywhere, it removes strFind.Length characters from the start. It then
        /// cuts everything from the last occurrence of strFind onward. "\r\nx\r\n" with CRLF gives
        /// "x", and an empty input gives an empty result.
        /// </summary>
        private string TrimStr(string strSrc, string strFind)
        {
            string strResults = string.Empty;
            int nPos = 0;
            try
            {
                if (strSrc == "")
                {
                    strResults = ""; return strResults;
                }

                nPos = strSrc.IndexOf(strFind);
                if (nPos > -1)
                {
                    strSrc = strSrc.Substring(strFind.Length, strSrc.Length - strFind.Length);
                    if (strSrc == "")
                    { strResults = ""; return strResults; }
                }

                // The trailing cut uses LastIndexOf, so lines inside the block stay and only the
                // final CRLF and anything after it are removed.
                nPos = strSrc.LastIndexOf(strFind);
                if (nPos > -1)
                {
                    strSrc = strSrc.Substring(0, nPos);
                }

                strResults = strSrc;
            }
            catch
            {
                strResults = strSrc;
            }

            return strResults;
        }

        private string TrimNullStr(string strSrc)
        {
            string strResults;
            int nPos = 0;

            strResults = ""; strSrc = strSrc.Trim();
            if (strSrc == "")
            {

                return strResults;
            }

            strSrc = strSrc.Replace(" ", "");
            strSrc = strSrc.Replace("\t", "");

            nPos = strSrc.IndexOf( "/*");
            if (nPos > -1)
            {
                strSrc = strSrc.Substring(0, nPos);
            }

            nPos = strSrc.IndexOf( "//");
            if (nPos > -1)
            {
                strSrc = strSrc.Substring(0, nPos);
            }

            strResults = strSrc;

            return strResults;
        }

        #endregion

        #region 单选框和复选框评分

        /// <summary>
        /// Checks the bound source of a control found through OpenDatabaseToOperate with type 106.
        /// The type is enforced there only when MoreLst has a fourth item. Only the key "rowsource"
        /// is checked, and it is compared against ControlSource; all other keys are skipped. An
        /// empty RowLst passes.
        /// </summary>
        public int CheckCheckbox(WyAccessCom wyc)
        {
            object obAccCons = null;

            AccessOperate AccOper = null;
            string strErr = string.Empty;

            string strRit = string.Empty;
            string strFor = string.Empty;


            string strFullName = Path.Combine(wyc.TestPath, wyc.DbName);
            #region  "判断出入标志位是否正确"

            //应该包含3项

            if (wyc.MoreLst.Count < 3)
            {
                Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令项数不符合要求，该约定应该包含7项,而实际则包含[" + wyc.MoreLst.Count + "]项\r\n");
                return 0;
            }

            #endregion

            try
            {

                // A fourth MoreLst item turns on the type test during the lookup.
                bool checkType = false;
                if (wyc.MoreLst.Count >= 4)
                {
                    checkType = true;
                }

                // A null control has already been logged, and finally quits the Access instance
                // assigned through the ref variable.
                obAccCons = OpenDatabaseToOperate(wyc.MoreLst, wyc.ConventionName, 106, strFullName, checkType, ref AccOper);


                if (obAccCons == null) return 0;

                #region "判断每一个属性是否正确!"

                for (int i = 0; i < wyc.RowLst.Count; i++)
                {

                    string[] strSetRow = wyc.RowLst[i].ToString().Split(new char[] { '=' });

                    if (strSetRow.Length == 2)
                    {
                        string strSetFunc = strSetRow[0].ToLower();
                        switch (strSetFunc)
                        {
                           
                            #region "rowsource"
                            case "rowsource":
                                {

                                    bool blnMatched = false;

                                    // Accepted sources are separated by '|'; the first one that
                                    // matches ends the loop.
                                    string[] strAlternatives = strSetRow[1].Split('|');

                                    for (int k = 0; k < strAlternatives.Length; k++)
                                    {
                                        object conSrc =  AccOper.GetPorperty(obAccCons,"ControlSource");
                                        object obType = AccOper.GetPorperty(obAccCons, "ControlType");
                                        // Besides the trimmed, case-insensitive ControlSource
                                        // match, ControlType must equal 106 here. A control found
                                        // without the type test therefore still fails this line if
                                        // its type differs.
                                        if (conSrc.ToString().Trim().ToUpper() == strAlternatives[k].Trim().ToUpper() && Int32.Parse(obType.ToString()) == 106)
                                        {
                                            blnMatched = true;
                                            break;
                                        }
                                    }

                                    if (blnMatched)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        strErr = "组合框的行来源属性设置有误";

                                        strRit = strSetRow[1];
                                        // ControlSource is read again for the log, so the message
                                        // shows the actual bound source.
                                        strFor = AccOper.GetPorperty(obAccCons,"ControlSource").ToString();

                                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令" + strErr + "\r\n题面要求操作：" + strRit + "\r\n用户实际操作：" + strFor + "\r\n");
                                        return 0;
                                    }
                                }


                            #endregion

                            // Every key other than rowsource is skipped, so it never fails the
                            // check.
                            default:
                                {
                                    continue;
                                }


                        }
                    }

                    else
                    {

                        Loger.LogNote("约定[ " + wyc.ConventionName + " ]命令属性有误，属性内容为：" + wyc.RowLst[i].ToString() + "\r\n");
                        return 0;
                    }

                }

                #endregion
            }
            catch (Exception ex)
            {
                // Any automation or parse error ends the check with 0.
                Loger.LogNote("异常错误：" + ex.Message + "\r\n");
                 return 0;
            }
            finally
            {
                // Releases the control, quits Access if it was started and forces a collection.
                obAccCons = null;
                if (AccOper != null)
                {
                    AccOper.Quit();
                }
                AccOper = null;

                GC.Collect();
            }

            return wyc.QValue;
        }
        #endregion
    }
}
