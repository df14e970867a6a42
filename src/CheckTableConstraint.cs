/*
 * Scores an Access database against one parsed convention record (WyAccessCom) and returns the
 * record's QValue when the database matches, or 0 when it does not. Row-level and schema-list
 * checks read the database through AccessHelper's OleDb connection. Definition checks drive an
 * Access application through AccessOperate's late-bound property and method calls; these cover
 * table definitions, relations, field properties, validation rules, forms, queries and controls.
 * Each check method logs its decisions through Loger.LogNote and, in a finally block, closes any
 * connection it left open, quits any Access application it started and then runs a garbage
 * collection. The private helpers FblnField, CompareData, IsExistRelation and GetRelation do the
 * per-value typing, text comparison and relation-attribute decoding that the public checks share.
 * The instance holds no state, so the checks can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
using System.IO;
using System.Reflection;
namespace MileBex
{
    /// <summary>
    /// Holds only methods and no fields, so one instance can run any number of checks one after
    /// another without carrying anything from one check to the next.
    /// </summary>
    class CheckTableConstraint
    {
        #region 表约束
        /// <summary>
        /// 判断字符串是否可以转换成数字
        /// </summary>
        /// <param name="numStr"></param>
        /// <returns></returns>
        public bool isNumber(string numStr)
        {
            // Reports whether Convert.ToInt32 accepts the text. "42" and "-7" give true. "4.2",
            // "abc", "" and out-of-range text such as "3000000000" give false because the
            // conversion throws. A null string gives true, since Convert.ToInt32 returns 0 for
            // null. The checks below use it on weights and on size and row-number texts taken from
            // the convention.
            try
            {
                Convert.ToInt32(numStr);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 将表名括在方括号中
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string QuoteName(string name)
        {
            // Brackets a table name for the "select * from" statements built below and doubles any
            // closing bracket inside it, so "Order]s" becomes "[Order]]s]" and the name cannot end
            // the bracket early; a null name becomes "[]".
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }

        /// <summary>
        /// 检验表中是否含有约定的主键是否正确SetTabPrimary,TableName,$字段1#字段2
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public int Acc_CheckPrimary(WyAccessCom com)
        {
            // The weight this check awards on success; each failure path below returns 0 instead,
            // and only the fully passing path hands QValue back.
            int weightNo = com.QValue;
            bool IfNumber = this.isNumber(weightNo.ToString());
            if (IfNumber == false)
            {
                Loger.LogNote("[CheckQueryType]" + com.ConventionName + "约定第3项书写有误！权值应该是一个大于0的整数！");
                return 0;
            }

            //后续集合只有一行,只有有一个字段为主键就可以了
            if (com.MoreLst != null)
            {
                Loger.LogNote("[CheckPrimaryAcc]" + com.ConventionName + "约定项数不符合要求,约定后续集合，第一行中只包含四个固定的信息！");
                return 0;
            }
            // Without RowLst there is no key list to compare, so the check fails before any
            // database work is done.
            if (com.RowLst == null)
            {
                Loger.LogNote("[CheckPrimaryAcc]" + com.ConventionName + "约定项数不符合要求,约定后续集合，第二行中至少包含1项，即至少有一个字段为主键！");
                return 0;
            }

            // RowLst[0] is split on "#" with empty parts kept. "PrimaryKey#ID#Code" gives
            // ["PrimaryKey","ID","Code"], so two or more parts means at least one column is named.
            // "PrimaryKey#ID#" yields an empty last part, which the loop below rejects.
            string[] columnNameLst = com.RowLst[0].ToString().Split(new string[] { "#" }, StringSplitOptions.None);
            if (columnNameLst.Length < 2)
            {
                Loger.LogNote("[CheckPrimaryAcc]" + com.ConventionName + "第二行约定项格式书写错误！");
                return 0;
            }
            // The keyword is compared lower-cased, so "PRIMARYKEY" and "PrimaryKey" are both
            // accepted; any other first part fails the format check.
            if (columnNameLst[0].ToLower() != "primarykey")
            {
                Loger.LogNote("[CheckPrimaryAcc]" + com.ConventionName + "第二行约定项格式书写错误(PrimaryKey拼写错误)！");
                return 0;
            }
            // Validates every named column before the database is opened, so a malformed spec is
            // reported without touching the file.
            for (int i = 1; i < columnNameLst.Length; i++)
            {
                if (columnNameLst[i] == "")
                {
                    Loger.LogNote("[CheckPrimaryAcc]" + com.ConventionName + "第二行约定项格式书写错误(字段不能为空)！");
                    return 0;
                }
            }
            Loger.LogNote("[CheckPrimaryAcc]已经执行完约定的检测工作");

            // The database file is looked up as DbName inside TestPath. If the connection cannot
            // be opened, 0 is returned here, before the try whose finally closes the connection.
            string dbCompletePath = Path.Combine(com.TestPath, com.DbName);
            Loger.LogNote("[CheckPrimaryAcc]要打开的数据库路径为： " + dbCompletePath);
            AccessHelper acc = new AccessHelper();
            try
            {
                acc.openConnection(dbCompletePath);
            }
            catch (Exception ex)
            {
                Loger.LogNote("[CheckPrimaryAcc]打开数据库错误：" + ex.Message);
                weightNo = 0;
                return weightNo;
            }
            Loger.LogNote("[CheckPrimaryAcc]---开始检测主键是否存在---");
            try
            {
                // GetPrimaryKeys lists the key columns of the table. A table with no key fails at
                // once, whatever columns the spec names.
                List<string> pks = acc.GetPrimaryKeys(com.TableName);
                if (pks.Count == 0)
                {
                    Loger.LogNote("[CheckPrimaryAcc]---该表未设置主键---");
                    weightNo = 0;
                    return weightNo;
                }
                else
                {
                    // flag stays true only if every listed column is found among the keys. Names
                    // are compared with ordinal, case-sensitive equality. Extra key columns in the
                    // table are not required to be listed: with spec "PrimaryKey#ID#Code", keys
                    // [ID, Code, Extra] pass, while keys [ID] fail because Code is missing.
                    bool flag = true;
                    for (int i = 1; i < columnNameLst.Length; i++)
                    {
                        bool isKey = false;
                        for (int j = 0; j < pks.Count; j++)
                        {
                            if (columnNameLst[i] == pks[j])
                            {
                                isKey = true;
                                break;
                            }
                            
                        }
                        // The outer loop keeps going after a miss, so every listed column that is
                        // not a key gets its own log line before the single failure result.
                        if (isKey == false)
                        {
                            flag = false;
                            Loger.LogNote("[CheckPrimaryAcc] 字段 " + columnNameLst[i] + " 不是表\"" + com.TableName + "\"的主键");
                        }

                    }
                    if (flag == false)
                    {
                        Loger.LogNote("[CheckPrimaryAcc] 检测主键不正确！");
                        weightNo = 0;
                        return weightNo;
                    }
                    else
                    {
                        Loger.LogNote("[CheckPrimaryAcc] 检测主键正确！");
                        weightNo = com.QValue;
                        return weightNo;
                    }
                }
            }
            catch (Exception ex)
            {
                Loger.LogNote("[CheckPrimaryAcc]错误" + ex.Message);
                weightNo = 0;
                return weightNo;
            }
            finally 
            {
                // The finally block runs after each return inside the try, on success, on mismatch
                // and on an exception. The connection is closed only when it is still open.
                if (acc.conn.State == System.Data.ConnectionState.Open)
                {
                    acc.conn.Close();
                }
                acc = null;
                // Dropping the helper reference before the forced collection leaves this method
                // holding nothing that keeps the helper alive when the collection runs.
                GC.Collect();
            }
        }
       
        

        /// <summary>
        /// 检验表的结构是否正确SetTdf,表名，$字段1#字段类型#字段长度|$字段2#字段类型#字段长度|$...
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public int Acc_TableDefAcc(WyAccessCom com)
        {
            bool connect = false; //检测链接dll导入表是否存在
            bool IsLinked = false;  //判断是否为链接表
            // The weight this check awards; every failing branch below returns 0 instead.
            int weightNo = com.QValue;
            bool IfNumber = this.isNumber(weightNo.ToString());
            if (IfNumber == false)
            {
                Loger.LogNote("[CheckTableDefAcc]" + com.ConventionName + "约定第3项书写有误！权值应该是一个大于0的整数！");
                return 0;
            }

            // MoreLst carries two optional flags. Item 0 equal to "1" means the table must be
            // linked. Item 1 equal to "1" means the file the link points to must also exist under
            // TestPath. For example, ["1","0"] sets IsLinked true and connect false. Missing items
            // leave both flags false, and any text other than "1" counts as false.
            if(com.MoreLst == null)
            {
                connect = false;
                IsLinked = false;
            }
            else if (com.MoreLst.Count == 1)
            {
                IsLinked = (com.MoreLst[0].ToString() == "1") ? true : false;
                connect = false;
            }
            else if (com.MoreLst.Count > 1)
            {
                IsLinked = (com.MoreLst[0].ToString() == "1") ? true : false;
                connect = (com.MoreLst[1].ToString() == "1") ? true : false;
            }

            // This helper is never opened with openConnection here; its later calls take the
            // database path themselves, and the finally closes its connection only if one is open
            // then.
            AccessHelper acc = new AccessHelper();
            string dbCompletePath = Path.Combine(com.TestPath, com.DbName);

            AccessOperate objAccess = null;
            Object objAccDB = null;
            Object objTableDef = null;
            Object props = null;
            bool hasConnect = false;
            try
            {
                // Opens the database in an Access application. CurrentDb gives the database
                // object, TableDefs(TableName) the table definition and Properties its property
                // collection. Each step is a late-bound call through AccessOperate, so a missing
                // table surfaces as an exception caught below.
                objAccess = new AccessOperate(dbCompletePath);
                objAccDB = objAccess.CallMethod(objAccess.AccApp, "CurrentDb", null);
                objTableDef = objAccess.GetPorperty(objAccDB, "TableDefs", new object[] { com.TableName });
                props = objAccess.GetPorperty(objTableDef, "Properties");
                // Reads the Value of the property at index 6 of the table definition. When that
                // text ends in "txt" (any case), the check becomes a pure file check: the weight
                // is awarded if a file of that relative name exists under TestPath, and 0
                // otherwise. No column or data checks run in that case.
                string path = objAccess.GetPorperty(objAccess.GetPorperty(props, "Item", new object[] { 6 }), "Value").ToString();
                if (path.ToLower().EndsWith("txt"))
                {
                    
                    // Path.Combine with an absolute path as its second part returns that path
                    // unchanged, so an absolute value is tested as it stands rather than under
                    // TestPath.
                    string completePath = System.IO.Path.Combine(com.TestPath,path);
                    if (File.Exists(completePath))
                    {
                        weightNo = com.QValue;
                        return weightNo;
                    }
                    else
                    {
                        weightNo = 0;
                        return weightNo;
                    }
                }
                else
                {
                    // Otherwise the properties are walked by index, looking for the one whose name
                    // is "connect" in any case; its value says whether and where the table is
                    // linked.
                    string count = objAccess.GetPorperty(props, "Count").ToString();
                    for (int i = 0; i < int.Parse(count); i++)
                    {
                        string name = objAccess.GetPorperty(objAccess.GetPorperty(props, "Item", new object[] { i }), "Name").ToString();
                        string value = objAccess.GetPorperty(objAccess.GetPorperty(props, "Item", new object[] { i }), "Value").ToString();
                        // Every property is read twice through Item(i), once for its name and once
                        // for its value; only the connect property changes the flow.
                        if (name.ToLower() == "connect")  //用来判断该表是否为链接表
                        {
                            // An empty connect value marks a local table: the scan stops with
                            // hasConnect still false.
                            if(value == "")
                            {
                                break;
                            }
                            // Only the file name at the end of the connect string is kept and then
                            // looked up beside the database under TestPath;
                            // ";DATABASE=C:\data\src.mdb" reduces to "src.mdb".
                            value = Path.GetFileName(value);
                            hasConnect = true;
                            // Without the connect flag, finding a link is only recorded in
                            // hasConnect and the column checks below still run.
                            if (connect == false)
                            {
                                break;
                            }
                            // With the connect flag set, the outcome rests solely on that file
                            // existing; the column and data checks are skipped in both cases.
                            string newPath = Path.Combine(com.TestPath, value);
                            if (File.Exists(newPath))
                            {
                                weightNo = com.QValue;
                                return weightNo;
                            }
                            else
                            {
                                weightNo = 0;
                                return weightNo;
                            }
                        }

                    }
                    if (!hasConnect && IsLinked)//判断该表是否为导入表，不是则为不正确，判断weightNo==0
                    {
                        weightNo = 0;
                        return weightNo;
                    }
                    // VB_GetColumnInfo returns one entry per column with ColumnName, DataType and
                    // DataSize. All three are compared below as exact strings against the
                    // convention text.
                    List<FieldInfo> infos = new List<FieldInfo>();
                    infos = acc.VB_GetColumnInfo(com.TableName, dbCompletePath);
                    bool flag = false; //判断是否正确
                    //检查用$分割的字段检查正确性
                    DataTable dtDB = null;
                    // Each RowLst entry is either a column definition "name#type#size" or a data
                    // entry whose first part contains "$". A RowLst that is empty leaves flag
                    // false and yields 0, and a null RowLst throws into the catch.
                    foreach (object value in com.RowLst)
                    {
                        string[] fields = ((string)value).Split(new string[] { "#" }, StringSplitOptions.None);
                        // Data entries check stored values; the else branch checks column
                        // definitions.
                        if (fields[0].Contains("$"))
                        {
                            // The whole table is loaded once, on the first data entry, and reused
                            // for later data entries; definition-only specs never read the rows.
                            if (dtDB == null)
                            {
                                dtDB = acc.dataTable("select * from " + QuoteName(com.TableName), dbCompletePath);
                            }
                            // The text after the first "$" is the key value used to find the row.
                            string[] fieldValue = fields[0].Split(new string[] { "$" }, StringSplitOptions.None); //格式为值$字段名
                            // With no column information there is nothing to type-check against,
                            // so the check fails.
                            if (infos.Count == 0)
                            {
                                Loger.LogNote("[CheckTableDefAcc] 表”" + com.TableName + "“尚未定义字段！");
                                flag = false;
                                weightNo = 0;
                                return weightNo;
                            }
                            // The lookup column is the first part of RowLst[0], so the first
                            // RowLst entry must define the key column. Example: RowLst ["ID#3",
                            // "Name#202#50", "$7#Ann"] first checks the two definitions, then
                            // selects rows where ID is '7' and checks "Ann" against column Name.
                            string fieldName = com.RowLst[0].ToString().Split(new string[] { "#" }, StringSplitOptions.None)[0];
                            // DataTable.Select evaluates the filter "ID = '7'" and converts the
                            // quoted text to the column's type. A value containing a quote or an
                            // unknown column name makes Select throw, which ends in 0.
                            DataRow[] dtRow = dtDB.Select(fieldName + " = '" + fieldValue[1] + "'");
                            if (dtRow == null)
                            {
                                flag = false;
                                break;
                            }
                            else if (dtRow.Length == 0)
                            {
                                flag = false;
                                break;
                            }
                            else
                            {
                                flag = true;
                                // Part i of a data entry is paired with the column named by
                                // RowLst[i]'s first part, and only the first matching row is
                                // examined by FblnField. The first failing column is logged and
                                // ends the whole check.
                                for (int i = 1; i < fields.Length; i++)
                                {
                                    if (this.FblnField(fields[i], dtRow, com.RowLst[i].ToString().Split(new string[] { "#" }, StringSplitOptions.None)[0], infos))
                                    {
                                        flag = true;
                                    }
                                    else
                                    {
                                        Loger.LogNote("[CheckTableDefAcc] 表”" + com.TableName + "”中的字段”" + com.RowLst[i].ToString().Split(new string[] { "#" }, StringSplitOptions.None)[0] + "”检测错误！");
                                        flag = false;
                                        break;
                                    }

                                }
                                if (!flag)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Definition branch: a table without column info fails, as in the data
                            // branch.
                            if (infos.Count == 0)
                            {
                                Loger.LogNote("[CheckTableDefAcc] 表”" + com.TableName + "”尚未定义字段！");
                                flag = false;
                                weightNo = 0;
                                return weightNo;
                            }
                            //此时的fields没有“$”,以此fields[0]为字段名称查询
                            flag = false;
                            // flag is reset before the scan, so a column name not present in infos
                            // leaves it false and fails the whole check. A definition with no "#"
                            // throws on fields[1], which the catch turns into 0.
                            foreach (FieldInfo fieldInfo in infos)
                            {
                                if (fieldInfo.ColumnName == fields[0])
                                {
                                    // The type text must equal the second part exactly; a matching
                                    // name with another type is logged as a type error.
                                    if (fieldInfo.DataType == fields[1])
                                    {
                                        // The size is compared only when a third part exists and
                                        // is a whole number. "Name#202#50" passes only if the size
                                        // reads "50", while "Name#202" and "Name#202#x" skip the
                                        // size comparison.
                                        if (fields.Length == 3)
                                        {
                                            if (isNumber(fields[2]))
                                            {
                                                if (fields[2] == fieldInfo.DataSize)
                                                {
                                                    flag = true;
                                                    break;
                                                }
                                                Loger.LogNote("[CheckTableDefAcc] 表”" + com.TableName + "”中的字段”" + fieldInfo.ColumnName + "”长度检测错误！");
                                                flag = false;
                                                break;
                                            }
                                            else
                                            {
                                                flag = true;
                                                break;
                                            }
                                        }
                                        flag = true;
                                        break;
                                    }
                                    Loger.LogNote("[CheckTableDefAcc] 表”" + com.TableName + "”中的字段”" + fieldInfo.ColumnName + "”类型检测错误！");
                                    flag = false;
                                    break;
                                }
                            }
                        }
                        // The first failing entry stops the loop, so flag after the loop is true
                        // only when every entry passed.
                        if (!flag)
                        {
                            break;
                        }
                    }
                    // A passing structure awards the weight. Otherwise the failure is logged and 0
                    // returned. Both returns still run the finally.
                    if (flag)
                    {
                        Loger.LogNote("[CheckTableDefAcc] 表”" + com.TableName + "”结构检测正确！");
                        weightNo = com.QValue;
                        return weightNo;
                    }
                    Loger.LogNote("[CheckTableDefAcc] 表”" + com.TableName + "”结构检测错误！");
                    weightNo = 0;
                    return weightNo;
                }

            }
            catch (Exception ex)
            {
                Loger.LogNote("[CheckTableDefAcc]错误" + ex.Message);
                weightNo = 0;
                return weightNo;
            }
            finally
            {
                // Cleanup runs in order: close the helper's connection if open, drop the property
                // and table-definition references, close the database through Access, then quit
                // the application. objAccess can be null here when its constructor threw, which is
                // why both Access calls are guarded.
                if (acc.conn.State == System.Data.ConnectionState.Open)
                {
                    acc.conn.Close();
                }
                props = null;
                objTableDef = null;
                if (objAccDB != null)
                {
                    // Close is called on the CurrentDb object only when it was obtained, so a
                    // failure while starting Access does not try to close a database that was
                    // never opened.
                    objAccess.CallMethod(objAccDB, "Close", null);
                }
                objAccDB = null;
                if (objAccess != null)
                {
                    objAccess.Quit();
                }
                objAccess = null;

                acc = null;
                GC.Collect();
            }
        }

        //检测字段类型
        private bool FblnField(string strField, DataRow[] dt, string columnName, List<FieldInfo> fieldInfos)
        {
            // Checks one expected value against the first of the given rows. It looks up
            // columnName in fieldInfos and switches on that column's DataType text. In each known
            // type case, "NULL" in any case passes only when the stored value is DBNull, and an
            // empty expectation passes only when the stored value prints as empty text. Any other
            // expectation passes when the stored value converts to the .NET type the case uses. In
            // that last case the expected text is not compared with the value. An unknown column
            // or an unlisted type code returns false.
            bool flag = false;
            foreach (FieldInfo info in fieldInfos)
            {
                if (columnName == info.ColumnName)
                {
                    // Each break below leaves only the switch, not the foreach, so the scan over
                    // fieldInfos continues after a column has been checked.
                    switch (info.DataType)
                    {
                        case "11":
                            #region
                            // The same three-way test opens every case: "NULL" wants DBNull, an
                            // empty string wants empty text, and anything else falls to the type
                            // conversion. DBNull.Value is a single shared instance, so the
                            // reference comparison identifies it.
                            if (strField.ToUpper() == "NULL")                     //是
                            {
                                if (dt[0][columnName] == System.DBNull.Value)                     //是是是
                                {
                                    flag = true; break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else if (strField.ToUpper() == "")                    //空
                            {
                                // A stored DBNull prints as "", so an empty expectation also
                                // passes for a null value.
                                if (dt[0][columnName].ToString() == "")                       //空空
                                {
                                    flag = true; break;
                                }
                                else                                                            //空是
                                {
                                    break;
                                }
                            }
                            else                                                                 //否
                            {
                                // The code "11" passes for a Yes/No value, whose text reads
                                // True or False; it is compared lower-cased.
                                if (dt[0][columnName].ToString().ToLower() == "true" || dt[0][columnName].ToString().ToLower() == "false")
                                {
                                    flag = true; break;
                                }
                                else
                                {
                                    break;
                                }
                            }

                            #endregion
                        // The stored value must convert to a Byte: "200" passes, while "300" and
                        // "-1" overflow and fail.
                        case "17":
                            #region
                            if (strField.ToUpper() == "NULL")                     //是
                            {
                                if (dt[0][columnName] == System.DBNull.Value)                     //是是是
                                {
                                    flag = true; break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else if (strField.ToUpper() == "")                    //空
                            {
                                if (dt[0][columnName].ToString() == "")                       //空空
                                {
                                    flag = true; break;
                                }
                                else                                                            //空是
                                {
                                    break;
                                }
                            }
                            else                                                                 //否
                            {
                                try
                                {
                                    // The converted value is not used; only whether Convert.ToByte
                                    // throws decides the result.
                                    byte value = Convert.ToByte(dt[0][columnName].ToString());
                                    flag = true; break;
                                }
                                catch
                                {
                                    flag = false; break;
                                }
                            }
                            #endregion
                        // The stored value must convert to a 32-bit integer; "2147483648"
                        // overflows and fails.
                        case "2":
                            #region
                            if (strField.ToUpper() == "NULL")                     //是
                            {
                                if (dt[0][columnName] == System.DBNull.Value)                     //是是是
                                {
                                    flag = true; break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else if (strField.ToUpper() == "")                    //空
                            {
                                if (dt[0][columnName].ToString() == "")                       //空空
                                {
                                    flag = true; break;
                                }
                                else                                                            //空是
                                {
                                    break;
                                }
                            }
                            else                                                                 //否
                            {
                                try
                                {
                                    // Only the success of the conversion matters; the number
                                    // itself is discarded.
                                    Convert.ToInt32((dt[0][columnName].ToString()));
                                    flag = true; break;
                                }
                                catch
                                {
                                    flag = false; break;
                                }
                            }
                            #endregion
                        // The stored value must convert to a 64-bit integer, so text such as
                        // "12.5" fails.
                        case "3":
                            #region
                            if (strField.ToUpper() == "NULL")                     //是
                            {
                                if (dt[0][columnName] == System.DBNull.Value)                     //是是是
                                {
                                    flag = true; break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else if (strField.ToUpper() == "")                    //空
                            {
                                if (dt[0][columnName].ToString() == "")                       //空空
                                {
                                    flag = true; break;
                                }
                                else                                                            //空是
                                {
                                    break;
                                }
                            }
                            else                                                                 //否
                            {
                                try
                                {
                                    // Only the success of the conversion matters.
                                    Convert.ToInt64((dt[0][columnName].ToString()));
                                    flag = true; break;
                                }
                                catch
                                {
                                    flag = false; break;
                                }
                            }
                            #endregion
                        // The stored value must parse as a float under the current culture, so the
                        // decimal separator it expects depends on the machine's settings.
                        case "4":
                            #region
                            if (strField.ToUpper() == "NULL")                     //是
                            {
                                if (dt[0][columnName] == System.DBNull.Value)                     //是是是
                                {
                                    flag = true; break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else if (strField.ToUpper() == "")                    //空
                            {
                                if (dt[0][columnName].ToString() == "")                       //空空
                                {
                                    flag = true; break;
                                }
                                else                                                            //空是
                                {
                                    break;
                                }
                            }
                            else                                                                 //否
                            {
                                try
                                {
                                    // The parsed value is discarded; a FormatException or
                                    // OverflowException lands in the catch and yields false.
                                    float.Parse((dt[0][columnName].ToString()));
                                    flag = true; break;
                                }
                                catch
                                {
                                    flag = false; break;
                                }
                            }
                            #endregion
                        // The stored value must convert to a double under the current culture.
                        case "5":
                            #region
                            if (strField.ToUpper() == "NULL")                     //是
                            {
                                if (dt[0][columnName] == System.DBNull.Value)                     //是是是
                                {
                                    flag = true; break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else if (strField.ToUpper() == "")                    //空
                            {
                                if (dt[0][columnName].ToString() == "")                       //空空
                                {
                                    flag = true; break;
                                }
                                else                                                            //空是
                                {
                                    break;
                                }
                            }
                            else                                                                 //否
                            {
                                try
                                {
                                    // Only the success of the conversion matters.
                                    double value = Convert.ToDouble(dt[0][columnName].ToString());
                                    flag = true; break;
                                }
                                catch
                                {
                                    flag = false; break;
                                }
                            }

                            #endregion
                        // For this code any expectation other than "NULL" or empty passes without
                        // reading the stored value.
                        case "72":
                            #region
                            if (strField.ToUpper() == "NULL")                     //是
                            {
                                if (dt[0][columnName] == System.DBNull.Value)                     //是是是
                                {
                                    flag = true; break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else if (strField.ToUpper() == "")                    //空
                            {
                                if (dt[0][columnName].ToString() == "")                       //空空
                                {
                                    flag = true; break;
                                }
                                else                                                            //空是
                                {
                                    break;
                                }
                            }
                            else                                                                 //否
                            {
                                try
                                {
                                    // Nothing inside this try can throw, so the catch below is
                                    // never taken.
                                    flag = true; break;
                                }
                                catch
                                {
                                    flag = false; break;
                                }
                            }
                            #endregion
                        // The stored value must convert to a double, as in case "5".
                        case "131":
                            #region
                            if (strField.ToUpper() == "NULL")                     //是
                            {
                                if (dt[0][columnName] == System.DBNull.Value)                     //是是是
                                {
                                    flag = true; break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else if (strField.ToUpper() == "")                    //空
                            {
                                if (dt[0][columnName].ToString() == "")                       //空空
                                {
                                    flag = true; break;
                                }
                                else                                                            //空是
                                {
                                    break;
                                }
                            }
                            else                                                                 //否
                            {
                                try
                                {
                                    // Only the success of the conversion matters.
                                    double value = Convert.ToDouble((dt[0][columnName].ToString()));
                                    flag = true; break;
                                }
                                catch
                                {
                                    flag = false; break;
                                }
                            }
                            #endregion
                        // Converting a string to a string cannot fail, so any non-empty, non-NULL
                        // expectation passes for this code.
                        case "202":
                            #region
                            if (strField.ToUpper() == "NULL")                     //是
                            {
                                if (dt[0][columnName] == System.DBNull.Value)                     //是是是
                                {
                                    flag = true; break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else if (strField.ToUpper() == "")                    //空
                            {
                                if (dt[0][columnName].ToString() == "")                       //空空
                                {
                                    flag = true; break;
                                }
                                else                                                            //空是
                                {
                                    break;
                                }
                            }
                            else                                                                 //否
                            {
                                try
                                {
                                    // The conversion result is discarded and the catch is not
                                    // reached.
                                    string value = Convert.ToString((dt[0][columnName].ToString()));
                                    flag = true; break;
                                }
                                catch
                                {
                                    flag = false; break;
                                }
                            }
                            #endregion
                        // The stored value must convert to a DateTime under the current culture;
                        // the time of day, if any, does not matter.
                        case "7":
                            #region
                            if (strField.ToUpper() == "NULL")                     //是
                            {
                                if (dt[0][columnName] == System.DBNull.Value)                     //是是是
                                {
                                    flag = true; break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else if (strField.ToUpper() == "")                    //空
                            {
                                if (dt[0][columnName].ToString() == "")                       //空空
                                {
                                    flag = true; break;
                                }
                                else                                                            //空是
                                {
                                    break;
                                }
                            }
                            else                                                                 //否
                            {
                                try
                                {
                                    // Only the success of the conversion matters.
                                    DateTime value = Convert.ToDateTime((dt[0][columnName].ToString()));
                                    flag = true; break;
                                }
                                catch
                                {
                                    flag = false; break;
                                }
                            }
                            #endregion
                        // The stored value must convert to a decimal under the current culture.
                        case "6":
                            #region
                            if (strField.ToUpper() == "NULL")                     //是
                            {
                                if (dt[0][columnName] == System.DBNull.Value)                     //是是是
                                {
                                    flag = true; break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else if (strField.ToUpper() == "")                    //空
                            {
                                if (dt[0][columnName].ToString() == "")                       //空空
                                {
                                    flag = true; break;
                                }
                                else                                                            //空是
                                {
                                    break;
                                }
                            }
                            else                                                                 //否
                            {
                                try
                                {
                                    // Only the success of the conversion matters.
                                    decimal value = Convert.ToDecimal((dt[0][columnName].ToString()));
                                    flag = true; break;
                                }
                                catch
                                {
                                    flag = false; break;
                                }
                            }
                            #endregion
                        // The stored value must parse as a 64-bit integer. A stored DBNull prints
                        // as "" and fails here when a value was expected.
                        case "128":
                            #region
                            if (strField.ToUpper() == "NULL")                     //是
                            {
                                if (dt[0][columnName] == System.DBNull.Value)                     //是是是
                                {
                                    flag = true; break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else if (strField.ToUpper() == "")                    //空
                            {
                                if (dt[0][columnName].ToString() == "")                       //空空
                                {
                                    flag = true; break;
                                }
                                else                                                            //空是
                                {
                                    break;
                                }
                            }
                            else                                                                 //否
                            {
                                try
                                {
                                    // Only the success of the parse matters.
                                    long value = Int64.Parse(dt[0][columnName].ToString());
                                    flag = true; break;
                                }
                                catch
                                {
                                    flag = false; break;
                                }
                            }
                            #endregion
                    }
                }
            }
            // false unless a matching column's case set it; unknown type codes leave the initial
            // false.
            return flag;
        }
        private bool CompareData(Type dataType, object firstData, string secondData)
        {
            // Compares one stored cell with expected text. Numeric types first get an exact
            // numeric comparison. Dates are compared on the date part only, and byte arrays on a
            // length window. Everything else is compared as text, with True and False also
            // matching "1" and "0". The final test is case-insensitive, and any conversion failure
            // returns false.
            string firstStr = "";
            string secondStr = "";
            try
            {
                // Every non-null value goes through the type branches; a DBNull skips them and is
                // compared as the text "NULL".
                if (firstData != System.DBNull.Value)
                {


                    // Exact float equality after converting both sides. A mismatch does not
                    // return; it falls through to the text comparison at the end.
                    if (dataType == typeof(Single))
                    {
                        if (Convert.ToSingle(firstData) == Convert.ToSingle(secondData))
                        {
                            return true;
                        }
                    }
                    // Decimal values may be written with a leading currency sign.
                    if (dataType == typeof(Decimal))
                    {
                        // When a "￥" or "$" appears, the first character is dropped and the rest
                        // trimmed, so "$ 12.50" becomes "12.50" and equals a stored 12.5m.
                        if (secondData.Contains("￥") || secondData.Contains("$"))
                        {
                            // Only the first character is removed, so the sign must lead the text;
                            // with the sign elsewhere the remaining text fails to convert and the
                            // catch returns false.
                            secondData = secondData.Substring(1).Trim();
                            if (Convert.ToDecimal(firstData) == Convert.ToDecimal(secondData))
                            {
                                return true;
                            }
                        }
                        else
                        {
                            if (Convert.ToDecimal(firstData) == Convert.ToDecimal(secondData))
                            {
                                return true;
                            }
                        }
                    }
                    // Exact double equality; a mismatch again falls through to the text
                    // comparison.
                    if (dataType == typeof(double))
                    {
                        if (Convert.ToDouble(firstData) == Convert.ToDouble(secondData))
                        {
                            return true;
                        }
                    }
                    // Both sides are formatted "yyyy-M-d" before comparing, so the time of day is
                    // ignored and leading zeros in month and day do not matter. The expected text
                    // must parse with Convert.ToDateTime under the current culture.
                    if (dataType == typeof(DateTime))
                    {
                        // This if/else chain runs after the numeric checks, so Single, Decimal and
                        // Double values also reach the final else and get their ToString text
                        // compared.
                        firstStr = Convert.ToDateTime(firstData).ToString("yyyy-M-d");
                        if (firstStr == Convert.ToDateTime(secondData).ToString("yyyy-M-d"))
                        {
                            return true;
                        }
                    }
                    else if (dataType == typeof(byte[]))
                    {
                        // A binary value passes when its length minus the expected number lies
                        // between 80 and 120 or between 3900 and 4000. A 1100-byte value with
                        // expected "1000" gives 100 and passes; a 1050-byte value gives 50 and
                        // fails.
                        int value = ((byte[])firstData).Length - Convert.ToInt32(secondData);
                        if ((value >= 80 && value <= 120) || (value >= 3900 && value <= 4000))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        // Text fallback for all other types. Booleans also get "0" or "1" in
                        // secondStr, so an expected "1" matches a stored True and "false" matches
                        // a stored False.
                        firstStr = firstData.ToString();
                        if (firstStr.ToUpper() == "FALSE")
                        {
                            secondStr = "0";
                        }
                        else if (firstStr.ToUpper() == "TRUE")
                        {
                            secondStr = "1";
                        }
                    }


                }
                else if (firstData == System.DBNull.Value)
                {
                    // A DBNull compares as "NULL", so an expectation of "null" in any case matches
                    // an empty cell.
                    firstStr = "NULL";
                }
                // Passes when the expected text equals either the stored text or the boolean
                // digit, ignoring case.
                if (firstStr.ToUpper() == secondData.ToUpper() || secondStr.ToUpper() == secondData.ToUpper())
                {
                    return true;
                }
                return false;
            }
            catch
            {
                // A conversion error such as non-numeric expected text for a numeric column counts
                // as no match rather than failing the caller.
                return false;
            }
        }



        /// <summary>
        /// 检验表中的记录是否正确SetQueryA/F,表名,
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public int Acc_CheckField(WyAccessCom com)
        {
            // The weight this check awards; every failing path returns 0.
            int weightNo = com.QValue;
            bool IfNumber = this.isNumber(weightNo.ToString());
            if (IfNumber == false)
            {
                Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + "约定第3项书写有误！权值应该是一个大于0的整数！");
                return 0;
            }

            // Every mode below reads rows through this helper with "select * from" the bracketed
            // table name.
            AccessHelper acc = new AccessHelper();
            string dbCompletePath = Path.Combine(com.TestPath, com.DbName);
            Loger.LogNote("[CheckFieldAcc]要打开的数据库路径为： " + dbCompletePath);
            try
            {
                acc.openConnection(dbCompletePath);
            }
            catch (Exception ex)
            {
                Loger.LogNote("[CheckFieldAcc]打开数据库错误：" + ex.Message);
                weightNo = 0;
                return weightNo;
            }
            try
            {
                // MoreLst[0] is the mode: "A" compares whole rows by position, "F" looks rows up
                // by a key. A null or empty MoreLst throws here, and the catch leads to 0. Any
                // other mode falls through the if chain to the final return 0.
                string testMode = com.MoreLst[0].ToString();
                int index = 0;
                string del = "";
                // An optional second item is either "DEL" (any case), meaning the rows must be
                // absent, or a whole number naming one row. ["F","3"] sets index 3, ["A","del"]
                // sets del. Other text leaves both unset.
                if (com.MoreLst.Count == 2)
                {
                    if (com.MoreLst[1].ToString().ToUpper() == "DEL")
                    {
                        del = "DEL";
                    }
                    else if (isNumber(com.MoreLst[1].ToString()))
                    {
                        index = Convert.ToInt32(com.MoreLst[1].ToString());
                    }
                }
                // Mode A: each expected row, a "#"-separated list of values by column position,
                // must match some row of the table.
                if (testMode.ToUpper() == "A")//全表检测
                {
                    bool rowFound = false;
                    // A numeric index has no effect in mode A; only the DEL option changes this
                    // mode.
                    if (del == "")//表示检测所有行
                    {
                        // The whole table is read; a null or empty result means there is nothing
                        // to match and the check fails.
                        DataTable dt = acc.dataTable("select * from " + QuoteName(com.TableName), dbCompletePath);
                        if (dt == null)
                        {
                            Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中没有任何记录！");
                            weightNo = 0;
                            return weightNo;
                        }
                        else if (dt != null && dt.Rows.Count == 0)
                        {
                            Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中没有任何记录！");
                            weightNo = 0;
                            return weightNo;
                        }
                        else
                        {
                            // More expected rows than table rows fails early. Each expected entry
                            // is still matched independently, so two identical entries can both
                            // match the same row.
                            if (dt.Rows.Count < com.RowLst.Count)
                            {
                                Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中检测所有记录失败！");
                                weightNo = 0;
                                return weightNo;
                            }
                            // For each expected entry, the rows are scanned until one matches
                            // every value in columns 0 to n-1. An entry with more values than the
                            // table has columns throws on dt.Columns[j], which ends in 0.
                            foreach (object value in com.RowLst)
                            {
                                string[] tempSt = ((string)value).Split(new string[] { "#" }, StringSplitOptions.None);
                                for (int i = 0; i < dt.Rows.Count; i++)
                                {

                                    // Collects one true per matching column. The inner loop stops
                                    // at the first mismatch, so the count reaches the entry's
                                    // length only for a full match.
                                    List<bool> tempByList = new List<bool>();
                                    for (int j = 0; j < tempSt.Length; j++)
                                    {
                                        Type dataType = dt.Columns[j].DataType;
                                        Object firstData = dt.Rows[i][j];
                                        string secondData = tempSt[j];
                                        if (CompareData(dataType, firstData, secondData))
                                        {
                                            tempByList.Add(true);
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    // A full match ends the row scan for this entry.
                                    if (tempByList.Count == tempSt.Length)
                                    {
                                        rowFound = true;
                                        break;
                                    }
                                    // Reset after each non-matching row, so rowFound leaves the
                                    // row loop true only when a row matched.
                                    rowFound = false;
                                }
                                // Any expected entry without a match ends the check with rowFound
                                // false.
                                if (!rowFound)
                                {
                                    break;
                                }
                               
                            }
                            // rowFound is true here only if every entry found a row, since any
                            // entry without one breaks out first.
                            if (rowFound)
                            {
                                Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“查询表中所有记录正确！");
                                weightNo = com.QValue;
                                return weightNo;
                            }
                            Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“查询表中所有记录失败！");
                            weightNo = 0;
                            return weightNo;
                        }
                    }
                    else//检测是否删除某些行
                    {
                        // DEL in mode A: the listed rows must be gone. A null or empty table
                        // counts as success.
                        DataTable dt = acc.dataTable("select * from " + QuoteName(com.TableName), dbCompletePath);
                        if (dt == null)
                        {
                            Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中没有任何记录！");
                            weightNo = com.QValue;
                            return weightNo;
                        }
                        else if (dt != null && dt.Rows.Count == 0)
                        {
                            Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中没有任何记录！");
                            weightNo = com.QValue;
                            return weightNo;
                        }
                        else
                        {
                            // The same positional match as above, but the loop stops at the first
                            // expected entry that is still present.
                            foreach (object value in com.RowLst)
                            {
                                string[] tempSt = ((string)value).Split(new string[] { "#" }, StringSplitOptions.None);
                                for (int i = 0; i < dt.Rows.Count; i++)
                                {
                                    List<bool> tempByList = new List<bool>();
                                    for (int j = 0; j < tempSt.Length; j++)
                                    {
                                        Type dataType = dt.Columns[j].DataType;
                                        Object firstData = dt.Rows[i][j];
                                        string secondData = tempSt[j];
                                        if (CompareData(dataType, firstData, secondData))
                                        {
                                            tempByList.Add(true);
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    if (tempByList.Count == tempSt.Length)
                                    {
                                        rowFound = true;
                                        break;
                                    }
                                    rowFound = false;
                                }
                                // One surviving row is enough to decide the outcome.
                                if (rowFound)
                                {
                                    break;
                                }
                            }
                            // The outcome is inverted: finding a row means the deletion did not
                            // happen, so 0 is returned.
                            if (rowFound)
                            {
                                Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“判断表中是否删除某些记录失败！");
                                weightNo = 0;
                                return weightNo;
                            }
                            Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“判断表中是否删除某些记录正确！");
                            weightNo = com.QValue;
                            return weightNo;
                        }
                    }
                }
                else if (testMode.ToUpper() == "F")//按具体的查找条件查询
                {
                    // Mode F: rows are looked up by key, either by a named column or by the first
                    // column from the column info.
                    bool passed = false;
                    // Column info is read once; its first entry supplies the key column for
                    // positional entries.
                    List<FieldInfo> infos = acc.VB_GetColumnInfo(com.TableName, dbCompletePath);
                    // Without DEL or a row number, each entry must match at least one row found by
                    // its key.
                    if ((del == "") && (index == 0))
                    {
                        DataTable dt = acc.dataTable("select * from " + QuoteName(com.TableName), dbCompletePath);
                        if (dt == null)
                        {
                            Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中没有任何记录！");
                            weightNo = 0;
                            return weightNo;
                        }
                        else if (dt != null && dt.Rows.Count == 0)
                        {
                            Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中没有任何记录！");
                            weightNo = 0;
                            return weightNo;
                        }
                        else
                        {
                            // An entry is either "col$value#col$value..." with named columns, or
                            // plain positional values covering every column.
                            foreach (object value in com.RowLst)
                            {
                                string[] tempSt = ((string)value).Split(new string[] { "#" }, StringSplitOptions.None);
                                // Named form, for example "ID$7#Name$Ann": the first pair selects
                                // candidate rows, and all pairs must then match one of them.
                                if (tempSt[0].Contains("$"))
                                {
                                    string[] tempStr = tempSt[0].Split(new string[] { "$" }, StringSplitOptions.None);
                                    // The filter is built from the first pair as "ID = '7'". A
                                    // name or value that makes the expression invalid throws into
                                    // the catch and yields 0.
                                    DataRow[] dataRows = dt.Select(tempStr[0] + " = '" + tempStr[1] + "'");
                                    if (dataRows == null)
                                    {
                                        Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中检测查找表中是否有此记录失败！");
                                        weightNo = 0;
                                        return weightNo;
                                    }
                                    else if (dataRows != null && dataRows.Length == 0)
                                    {
                                        Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中检测查找表中是否有此记录失败！");
                                        weightNo = 0;
                                        return weightNo;
                                    }
                                    else
                                    {
                                        // Keys are column names. A column named twice in one entry
                                        // makes Add throw, which ends in 0. A part without "$"
                                        // throws on index [1] the same way.
                                        Dictionary<string, string> dicStrList = new Dictionary<string, string>();
                                        for (int i = 0; i < tempSt.Length; i++)
                                        {
                                            string key = tempSt[i].Split(new string[] { "$" }, StringSplitOptions.None)[0];
                                            string expectedValue = tempSt[i].Split(new string[] { "$" }, StringSplitOptions.None)[1];
                                            // Each pair later becomes one CompareData call against
                                            // the column of that name.
                                            dicStrList.Add(key, expectedValue);
                                        }
                                        // Candidate rows are tried in order until one matches
                                        // every pair.
                                        foreach (DataRow row in dataRows)
                                        {
                                            List<bool> tempByList = new List<bool>();
                                            foreach (KeyValuePair<string, string> pair in dicStrList)
                                            {
                                                Type dataType = row.Table.Columns[pair.Key].DataType;
                                                Object firstData = row[pair.Key];
                                                string secondData = pair.Value;
                                                if (CompareData(dataType, firstData, secondData))
                                                {
                                                    tempByList.Add(true);
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                            // The dictionary has one pair per part, so the count
                                            // equals the entry's length only when every pair
                                            // matched.
                                            if (tempByList.Count == tempSt.Length)
                                            {
                                                passed = true;
                                                break;
                                            }
                                            passed = false;
                                        }
                                        // A matched entry moves on to the next one; an entry whose
                                        // candidates all failed stops the loop with passed false.
                                        if (passed)
                                        {
                                            continue;
                                        }
                                        break;
                                    }
                                }
                                else
                                {
                                    // The positional form must give exactly one value per table
                                    // column; any other count fails at once.
                                    if (dt.Columns.Count != tempSt.Length)
                                    {
                                        Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中检测查找表中是否有此记录失败！");
                                        weightNo = 0;
                                        return weightNo;
                                    }
                                    // Candidate rows are those whose first column from the column
                                    // info equals the first value.
                                    DataRow[] dataRows = dt.Select(infos[0].ColumnName + " = '" + tempSt[0] + "'");
                                    if (dataRows == null)
                                    {
                                        Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中检测查找表中是否有此记录失败！");
                                        weightNo = 0;
                                        return weightNo;
                                    }
                                    else if (dataRows != null && dataRows.Length == 0)
                                    {
                                        Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中检测查找表中是否有此记录失败！");
                                        weightNo = 0;
                                        return weightNo;
                                    }
                                    else
                                    {
                                        // A candidate passes only when every value matches its
                                        // column by position, through CompareData.
                                        foreach (DataRow row in dataRows)
                                        {
                                            List<bool> tempByList = new List<bool>();
                                            for (int j = 0; j < tempSt.Length; j++)
                                            {
                                                Type dataType = row.Table.Columns[j].DataType;
                                                Object firstData = row[j];
                                                string secondData = tempSt[j];
                                                if (CompareData(dataType, firstData, secondData))
                                                {
                                                    tempByList.Add(true);
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                            if (tempByList.Count == tempSt.Length)
                                            {
                                                passed = true;
                                                break;
                                            }
                                            passed = false;
                                        }
                                        if (!passed)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            // The result reflects the last entry processed. Any failing entry
                            // breaks out with passed false, so true means every entry matched.
                            if (passed)
                            {
                                Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中检测查找表中是否有此记录正确！");
                                weightNo = com.QValue;
                                return weightNo;
                            }
                            Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中检测查找表中是否有此记录失败！");
                            weightNo = 0;
                            return weightNo;
                        }
                    }
                    else if ((del == "DEL") && (index == 0))
                    {
                        // F with DEL: each entry's key must find no row. An empty or missing table
                        // means the rows are gone and awards the weight.
                        DataTable dt = acc.dataTable("select * from " + QuoteName(com.TableName), dbCompletePath);
                        if (dt == null)
                        {
                            Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中检测查找表中是否已删除了该记录正确！");
                            weightNo = com.QValue;
                            return weightNo;
                        }
                        else if (dt != null && dt.Rows.Count == 0)
                        {
                            Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中检测查找表中是否已删除了该记录正确！");
                            weightNo = com.QValue;
                            return weightNo;
                        }
                        else
                        {
                            // Only the key is looked up; the other values in the entry are not
                            // compared, so any row with that key counts as still present.
                            foreach (object value in com.RowLst)
                            {
                                string[] tempSt = ((string)value).Split(new string[] { "#" }, StringSplitOptions.None);
                                // Named form: the first "col$value" pair is the key.
                                if (tempSt[0].Contains("$"))
                                {
                                    string[] tempStr = tempSt[0].Split(new string[] { "$" }, StringSplitOptions.None);
                                    DataRow[] dataRows = dt.Select(tempStr[0] + " = '" + tempStr[1] + "'");
                                    if (dataRows == null)
                                    {
                                        passed = true;
                                        continue;
                                    }
                                    else if (dataRows != null && dataRows.Length == 0)
                                    {
                                        passed = true;
                                        continue;
                                    }
                                    else
                                    {
                                        // A key still found in the table fails the deletion check
                                        // at once.
                                        passed = false;
                                        break;
                                    }
                                }
                                else
                                {
                                    // Positional entries must still give one value per column,
                                    // even though only the first value is used as the key.
                                    if (dt.Columns.Count != tempSt.Length)
                                    {
                                        Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中检测查找表中是否已删除了该记录失败！");
                                        weightNo = 0;
                                        return weightNo;
                                    }
                                    // Positional form: the first column from the column info is
                                    // the key column.
                                    DataRow[] dataRows = dt.Select(infos[0].ColumnName + " = '" + tempSt[0] + "'");
                                    if (dataRows == null)
                                    {
                                        passed = true;
                                        continue;
                                    }
                                    else if (dataRows != null && dataRows.Length == 0)
                                    {
                                        passed = true;
                                        continue;
                                    }
                                    else
                                    {
                                        passed = false;
                                        break;
                                    }
                                }
                            }
                            if (passed)
                            {
                                Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中检测查找表中是否已删除了该记录正确！");
                                weightNo = com.QValue;
                                return weightNo;
                            }
                            Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中检测查找表中是否已删除了该记录失败！");
                            weightNo = 0;
                            return weightNo;
                        }
                    }
                    else if ((del == "") && (index != 0))
                    {
                        // F with a row number: the expected values are compared against that
                        // single row only.
                        DataTable dt = acc.dataTable("select * from " + QuoteName(com.TableName), dbCompletePath);
                        if (dt == null)
                        {
                            Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中没有任何记录！");
                            weightNo = 0;
                            return weightNo;
                        }
                        else if (dt != null && dt.Rows.Count == 0)
                        {
                            Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中没有任何记录！");
                            weightNo = 0;
                            return weightNo;
                        }
                        else
                        {
                            // The number is 1-based, so 3 reads dt.Rows[2]. A number larger than
                            // the row count fails here. A negative number passes this test and
                            // throws on Rows[index - 1], which ends in 0.
                            if (index > dt.Rows.Count)
                            {
                                Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中检测的行数大于表的最大记录数！");
                                weightNo = 0;
                                return weightNo;
                            }
                            foreach (object value in com.RowLst)
                            {
                                string[] tempSt = ((string)value).Split(new string[] { "#" }, StringSplitOptions.None);
                                // Named form compares the listed columns of that row; positional
                                // form compares from column 0 onward.
                                if (tempSt[0].Contains("$"))
                                {
                                    Dictionary<string, string> dicStrList = new Dictionary<string, string>();
                                    for (int i = 0; i < tempSt.Length; i++)
                                    {
                                        string key = tempSt[i].Split(new string[] { "$" }, StringSplitOptions.None)[0];
                                        string expectedValue = tempSt[i].Split(new string[] { "$" }, StringSplitOptions.None)[1];
                                        dicStrList.Add(key, expectedValue);
                                    }
                                    // The continue skips the following bare block, so that block
                                    // runs only on a mismatch, where it fails the entry and stops.
                                    foreach (KeyValuePair<string, string> item in dicStrList)
                                    {
                                        Type dataType = dt.Columns[item.Key].DataType;
                                        // Each named column is read from row index - 1; an unknown
                                        // column name throws and ends in 0.
                                        Object firstData = dt.Rows[index - 1][item.Key];
                                        string secondData = item.Value;
                                        if (CompareData(dataType, firstData, secondData))
                                        {
                                            passed = true;
                                            continue;
                                        }
                                        {
                                            passed = false;
                                            break;
                                        }

                                    }
                                    
                                    if (!passed)
                                    {
                                        break;
                                    }
                                    continue;
                                }
                                else
                                {
                                    // Positional values map to columns 0, 1, 2 and so on of the
                                    // chosen row; the first mismatch fails the entry.
                                    for (int i = 0; i < tempSt.Length; i++)
                                    {
                                        Type dataType = dt.Columns[i].DataType;
                                        // An entry with more values than the table has columns
                                        // throws here and ends in 0.
                                        Object firstData = dt.Rows[index - 1][i];
                                        string secondData = tempSt[i];
                                        if (CompareData(dataType, firstData, secondData))
                                        {
                                            passed = true;
                                            continue;
                                        }
                                        {
                                            passed = false;
                                            break;
                                        }
                                    }
                                    if (!passed)
                                    {
                                        break;
                                    }
                                }
                            }
                            // passed is true only if every entry of the row matched, because any
                            // mismatch breaks out with false.
                            if (passed)
                            {
                                Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中查找第" + index + "行记录正确！");
                                weightNo = com.QValue;
                                return weightNo;
                            }
                            Loger.LogNote("[CheckFieldAcc]" + com.ConventionName + " 表”" + com.TableName + "“中查找第" + index + "行记录失败！");
                            weightNo = 0;
                            return weightNo;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged here; after the finally, execution reaches the final
                // return 0.
                Loger.LogNote("[CheckFieldAcc]错误" + ex.Message);
            }
            finally
            {
                if (acc.conn.State == System.Data.ConnectionState.Open)
                {
                    acc.conn.Close();
                }
                acc = null;
                GC.Collect();
            }
            // Reached after an exception or when the mode is neither "A" nor "F", so those cases
            // score 0.
            return 0;
            
        }

        /// <summary>
        /// SetDBDef  ChkDB 后续集合第一行 第1项 1只有表 0只有gen
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public int Acc_CheckDataBase(WyAccessCom com)
        {
            // flag ends up true only when every listed table satisfies the chosen mode.
            bool flag = false;
            AccessHelper acc = new AccessHelper();
            int weightNo = com.QValue;
            bool IfNumber = this.isNumber(weightNo.ToString());
            if (IfNumber == false)
            {
                Loger.LogNote("[CheckDBDefAcc]" + com.ConventionName + "约定第3项书写有误！权值应该是一个大于0的整数！");
                return 0;
            }

            string dbCompletePath = Path.Combine(com.TestPath, com.DbName);
            Loger.LogNote("[CheckDBDefAcc]要打开的数据库路径为： " + dbCompletePath);
            try
            {
                acc.openConnection(dbCompletePath);
            }
            catch (Exception ex)
            {
                Loger.LogNote("[CheckDBDefAcc]打开数据库错误：" + ex.Message);
                weightNo = 0;
                return weightNo;
            }
            try
            {
                // The mode comes from MoreLst[0] only when MoreLst has exactly one item; otherwise
                // it stays 0. Non-numeric text makes Convert.ToInt32 throw, and the catch leaves
                // flag false.
                int mode = 0;
                // RowLst[0] lists the table names separated by "#"; a null or empty RowLst throws
                // and ends in 0.
                string[] tables = com.RowLst[0].ToString().Split(new string[] { "#" }, StringSplitOptions.None);//所有表
                if ((com.MoreLst != null) && (com.MoreLst.Count == 1))
                {
                    mode = Convert.ToInt32(com.MoreLst[0].ToString());
                }
                else
                {
                    mode = 0;
                }
                // Mode 0: every listed table must exist. Names are compared exactly, including
                // case.
                if (mode == 0)//只检查表
                {
                    List<string> names = acc.GetTableNames(dbCompletePath);
                    if (names.Count == 0)
                    {
                        Loger.LogNote("[CheckDBDefAcc]" + com.ConventionName + "检测到库结构错误！");
                        weightNo = 0;
                        return weightNo;
                    }
                    else
                    {
                        // flag is reset to false for each database table that differs and set to
                        // true on a match, so after the inner loop it says whether this listed
                        // name was found. With tables [A, B], "A#B" passes, while "A#C" stops at C
                        // with flag false.
                        for (int i = 0; i < tables.Length; i++)
                        {
                            foreach (string name in names)
                            {
                                if (tables[i] == name)
                                {
                                    flag = true;
                                    break;
                                }
                                else
                                {
                                    flag = false;
                                }
                            }
                            if (!flag)
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Any other mode: none of the listed tables may exist. With tables [A, B],
                    // "C#D" passes, while "C#A" fails at A.
                    List<string> names = acc.GetTableNames(dbCompletePath);
                    if (names == null)
                    {
                        Loger.LogNote("[CheckDBDefAcc]" + com.ConventionName + "检测到库结构正确！");
                        weightNo = 0;
                        return weightNo;
                    }
                    else if (names != null && names.Count == 0)
                    {
                        Loger.LogNote("[CheckDBDefAcc]" + com.ConventionName + "检测到库结构正确！");
                        weightNo = 0;
                        return weightNo;
                    }
                    else
                    {
                        // The roles are swapped: a match sets flag false and ends the scan, and a
                        // name that matches no table leaves flag true.
                        for (int i = 0; i < tables.Length; i++)
                        {
                            foreach (string name in names)
                            {
                                if (tables[i] == name)
                                {
                                    flag = false;
                                    break;
                                }
                                else
                                {
                                    flag = true;
                                }
                            }
                            if (!flag)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Loger.LogNote("[CheckDBDefAcc]错误" + ex.Message);
            }
            finally
            {
                if (acc.conn.State == System.Data.ConnectionState.Open)
                {
                    acc.conn.Close();
                }
                acc = null;
                GC.Collect();
            }
            // The outcome is decided after the finally from flag alone, so exceptions logged in
            // the catch also end here.
            if (flag == true)
            {
                Loger.LogNote("[CheckDBDefAcc]" + com.ConventionName + "检测到库结构正确！");
                return com.QValue;
            }
            Loger.LogNote("[CheckDBDefAcc]" + com.ConventionName + "检测到库结构失败！");
            return 0;
        }


        /// <summary>
        /// DelTdf,表名,$字段1#字段2#.....
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public int Acc_TableDefDel(WyAccessCom com)
        {
            //表中是否存在约定好的字段名 
            bool flag = false;
            // The connection is opened below only to release it in the finally; the column
            // information is read through VB_GetColumnInfo with the path.
            AccessHelper acc = new AccessHelper();

            int weightNo = com.QValue;
            bool IfNumber = this.isNumber(weightNo.ToString());
            if (IfNumber == false)
            {
                Loger.LogNote("[CheckTableDefDel]" + com.ConventionName + "约定第3项书写有误！权值应该是一个大于0的整数！");
                return 0;
            }

            string dbCompletePath = Path.Combine(com.TestPath, com.DbName);
            Loger.LogNote("[CheckTableDefDel]要打开的数据库路径为： " + dbCompletePath);
            try
            {
                acc.openConnection(dbCompletePath);
            }
            catch (Exception ex)
            {
                Loger.LogNote("[CheckTableDefDel]打开数据库错误：" + ex.Message);
                weightNo = 0;
                return weightNo;
            }
            //检查字段是否是表中的字段,表中不能存在的字段才是正确的
            try
            {
                // Each RowLst entry is a column name that must be absent from the table. With
                // columns [ID, Name], ["Age"] passes and ["Name"] fails. Names are compared
                // exactly, including case.
                List<FieldInfo> infos = acc.VB_GetColumnInfo(com.TableName, dbCompletePath);

                // Entries are cast to string by the foreach; a non-string entry throws and ends in
                // the catch.
                foreach (string value in com.RowLst)
                {
                    foreach (FieldInfo info in infos)
                    {
                        if (value == info.ColumnName)
                        {
                            flag = false;
                            break;
                        }
                        else
                        {
                            flag = true;
                        }
                    }
                    if (!flag)
                    {
                        break;
                    }
                }
                // A table with no columns never enters the inner loop, so flag stays false and the
                // check scores 0.
                if (flag)
                {
                    Loger.LogNote("[CheckTableDefDel]" + com.ConventionName + "表“" + com.TableName + "”中指定的字段已删除！");
                    weightNo = com.QValue;
                    return weightNo;
                }
                Loger.LogNote("[CheckTableDefDel]" + com.ConventionName + "表“" + com.TableName + "”中指定的字段未删除！");
                weightNo = 0;
                return weightNo;
            }
            catch (Exception ex)
            {
                Loger.LogNote("[CheckTableDefDel]错误" + ex.Message);
            }
            finally
            {
                if (acc.conn.State == System.Data.ConnectionState.Open)
                {
                    acc.conn.Close();
                }
                acc = null;
                GC.Collect();
            }
            //如果表将约定的字段都删除了，返回true否则返回false
            if (flag)
            {
                // Reached only after an exception, because the try returns on both outcomes; flag
                // then holds whatever it had when the exception occurred.
                Loger.LogNote("[CheckTableDefDel]" + com.ConventionName + "表“" + com.TableName + "”中指定的字段已删除！");
                return com.QValue;
            }
            Loger.LogNote("[CheckTableDefDel]" + com.ConventionName + "表“" + com.TableName + "”中指定的字段未删除！");
            return 0;
            
        }

        /// <summary>
        /// 表是否存在约定的表的索引检查SetIndex,表名,$索引名#字段1#主索引1或者主索引0#字段2#....
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public int Acc_CheckIndex(WyAccessCom com)
        {
            //检测系统有么有表名为com.TableName的约定中索引名称包含的索引列设置
            bool contains = false;
            AccessHelper acc = new AccessHelper();

            int weightNo = com.QValue;
            bool IfNumber = this.isNumber(weightNo.ToString());
            if (IfNumber == false)
            {
                Loger.LogNote("[CheckIndexAcc]" + com.ConventionName + "约定第3项书写有误！权值应该是一个大于0的整数！");
                return 0;
            }
            string dbCompletePath = Path.Combine(com.TestPath, com.DbName);
            Loger.LogNote("[CheckIndexAcc]要打开的数据库路径为： " + dbCompletePath);
            try
            {
                acc.openConnection(dbCompletePath);
            }
            catch (Exception ex)
            {
                Loger.LogNote("[CheckIndexAcc]打开数据库错误：" + ex.Message);
                weightNo = 0;
                return weightNo;
            }
            try
            {
                // GetIndexes returns entries carrying IndexName, ColumnName and Flag for the
                // table. An empty list fails at once.
                List<IndexInfo> infos = acc.GetIndexes(com.TableName);
                if (infos.Count == 0)
                {
                    Loger.LogNote("[CheckIndexAcc]" + com.ConventionName + "检测索引失败！");
                    weightNo = 0;
                    return weightNo;
                }
                else
                {
                    foreach (object value in com.RowLst)
                    {
                        // An entry is "IndexName#col#col|flag...". For example,
                        // "IX_Name#Last|1#First" requires index IX_Name to cover Last with Flag
                        // "1", and to cover First with any flag.
                        string[] tempSt = ((string)value).Split(new string[] { "#" }, StringSplitOptions.None);
                        string indexName = tempSt[0];
                        string columnName = "";
                        string flag = "";
                        // The column parts are checked one by one; an entry with only an index
                        // name leaves contains as it was, which is false on the first entry.
                        for (int i = 1; i < tempSt.Length; i++)
                        {
                            // A part with "|" also requires the Flag text to match exactly; only
                            // the text before and after the first "|" is used.
                            if (tempSt[i].Contains("|"))
                            {
                                columnName = tempSt[i].Split(new string[] { "|" }, StringSplitOptions.None)[0];
                                flag = tempSt[i].Split(new string[] { "|" }, StringSplitOptions.None)[1];
                                // contains becomes true on the first entry whose index and column
                                // (and flag) all match, and stays false when no entry does.
                                foreach (IndexInfo info in infos)
                                {
                                    if (indexName == info.IndexName)
                                    {
                                        //检查表的索引行与检查约定表的索引行列名称是否相等，且比对flag字符串
                                        if ((columnName == info.ColumnName) && (flag == info.Flag))
                                        {
                                            contains = true;
                                            break;
                                        }
                                        else
                                        {
                                            contains = false;
                                        }
                                    }
                                    else
                                    {
                                        contains = false;
                                    }
                                }
                                // A matched part moves on to the next part; an unmatched one ends
                                // the part loop with contains false.
                                if (contains)
                                {
                                    continue;
                                }
                                break;
                            }
                            else
                            {
                                // A plain part only needs some entry of the same index to cover
                                // that column.
                                columnName = tempSt[i];
                                foreach (IndexInfo info in infos)
                                {
                                    if (indexName == info.IndexName)
                                    {
                                        //检查表的索引行与检查约定表的索引行列名称是否相等
                                        if (columnName == info.ColumnName)
                                        {
                                            contains = true;
                                            break;
                                        }
                                        else
                                        {
                                            contains = false;
                                        }
                                    }
                                    else
                                    {
                                        contains = false;
                                    }
                                }
                                if (!contains)
                                {
                                    break;
                                }
                            }
                        }
                        // One failing entry ends the whole check.
                        if (!contains)
                        {
                            break;
                        }
                    }
                    // true here means every column part of every entry matched.
                    if (contains)
                    {
                        Loger.LogNote("[CheckIndexAcc]" + com.ConventionName + "检测索引正确！");
                        weightNo = com.QValue;
                        return weightNo;
                    }
                    Loger.LogNote("[CheckIndexAcc]" + com.ConventionName + "检测索引失败！");
                    weightNo = 0;
                    return weightNo;
                }
            }
            catch (Exception ex)
            {
                Loger.LogNote("[CheckIndexAcc]错误" + ex.Message);
            }
            finally
            {
                if (acc.conn.State == System.Data.ConnectionState.Open)
                {
                    acc.conn.Close();
                }
                acc = null;
                GC.Collect();
            }
            // Reached only after an exception, since the try returns on both outcomes.
            if (contains)
            {
                Loger.LogNote("[CheckIndexAcc]" + com.ConventionName + "检测索引正确！");
                return com.QValue;

            }
            Loger.LogNote("[CheckIndexAcc]" + com.ConventionName + "检测索引失败！");
            return 0;
            }

        /// <summary>
        /// 表是否存在约定的表间关联检查 SetRelation,表名,$主表表名#主表字段1#主表字段2#主表字段3$相关表表名#相关表字段1#相关表字段2#相关表字段3
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public int Acc_CheckRelation(WyAccessCom com)
        {
            //表中是否存在约定的表间关联检查
            bool contains = false;
            AccessHelper acc = new AccessHelper();

            int weightNo = com.QValue;
            bool IfNumber = this.isNumber(weightNo.ToString());
            if (IfNumber == false)
            {
                Loger.LogNote("[CheckRelationAcc]" + com.ConventionName + "约定第3项书写有误！权值应该是一个大于0的整数！");
                return 0;
            }
            string dbCompletePath = Path.Combine(com.TestPath, com.DbName);
            Loger.LogNote("[CheckRelationAcc]要打开的数据库路径为： " + dbCompletePath);
            try
            {
                acc.openConnection(dbCompletePath);
            }
            catch (Exception ex)
            {
                Loger.LogNote("[CheckRelationAcc]打开数据库错误：" + ex.Message);
                weightNo = 0;
                return weightNo;
            }
            try
            {
                // GetForeignKeysInfo returns entries with PKColumnName, FKTableName and
                // FKColumnName for relations of the table. None found fails the check.
                List<ForeignKeysInfo> infos = acc.GetForeignKeysInfo(com.TableName);
                if (infos == null || infos.Count == 0)
                {
                    Loger.LogNote("[CheckRelationAcc]" + com.ConventionName + "检测关联失败！");
                    weightNo = 0;
                    return weightNo;
                }
                else
                {
                    //检查主表和主表字段名称是否匹配
                    string[] tempPST = com.RowLst[0].ToString().Split(new string[] { "#" }, StringSplitOptions.None);
                    // RowLst[0] lists primary-side column names separated by "#". Each must equal
                    // the PKColumnName of some entry; the first missing name fails.
                    for (int i = 0; i < tempPST.Length; i++)
                    {
                        foreach (ForeignKeysInfo info in infos)
                        {
                            if ((tempPST[i] == info.PKColumnName))
                            {
                                contains = true;
                                break;
                            }
                            contains = false;
                        }
                        if (!contains)
                        {
                            break;
                        }
                    }
                    // The related-table entries are checked only after every primary column was
                    // found.
                    if (!contains)
                    {
                        Loger.LogNote("[CheckRelationAcc]" + com.ConventionName + "检测关联失败！");
                        weightNo = 0;
                        return weightNo;
                    }
                    else
                    {
                        // The remaining entries have the form "table$column", for example
                        // "Orders$CustID", and each must match one entry on both the foreign table
                        // and the foreign column. With only RowLst[0] present, the primary-column
                        // result alone decides.
                        for (int i = 1; i < com.RowLst.Count; i++)
                        {

                            // An entry without "$" throws on index [1], and the catch then leaves
                            // contains as it was.
                            string fKTableName = com.RowLst[i].ToString().Split(new string[] { "$" }, StringSplitOptions.None)[0];
                            string fKColumnName = com.RowLst[i].ToString().Split(new string[] { "$" }, StringSplitOptions.None)[1];
                            // Each entry starts unmatched, so a matching table with a different
                            // column fails it.
                            contains = false;
                            foreach (ForeignKeysInfo info in infos)
                            {

                                // The table name and the column are compared exactly, including
                                // case.
                                if (fKTableName == info.FKTableName)
                                {
                                    if (fKColumnName == info.FKColumnName)
                                    {
                                        contains = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    contains = false;
                                }
                            }
                            if (!contains)
                            {
                                break;
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Loger.LogNote("[CheckRelationAcc]错误" + ex.Message);
            }
            finally
            {
                if (acc.conn.State == System.Data.ConnectionState.Open)
                {
                    acc.conn.Close();
                }
                acc = null;
                GC.Collect();
            }
            // Decided after the finally from contains, which is false after any failed entry and
            // keeps its value from the last completed step when an exception occurred.
            if (contains)
            {
                Loger.LogNote("[CheckRelationAcc]" + com.ConventionName + "检测关联正确！");
                return com.QValue;
            }
            Loger.LogNote("[CheckRelationAcc]" + com.ConventionName + "检测关联失败！");
            return 0;
         }

        /// <summary>
       /// 检查关系
       /// </summary>
       /// <returns></returns>
        public int Acc_VB_CheckRelation(WyAccessCom com)
        {
            //检查表中是否存在约定的表间关系
            bool isExist=false;
            // The database file is looked up as DbName inside TestPath, as in the other checks.
            string dbCompletePath = Path.Combine(com.TestPath, com.DbName);

            int weightNo = com.QValue;
            bool IfNumber = this.isNumber(weightNo.ToString());
            if (IfNumber == false)
            {
                Loger.LogNote("[CheckRelationAcc]" + com.ConventionName + "约定第3项书写有误！权值应该是一个大于0的整数！");
                return 0;
            }

            AccessOperate objAccess = null;
            Object objAccDB = null;
            Object objRelations = null;
            Object objRelation = null;
            Object objFields = null;
            Object objField = null;
            bool checkAttribute = false;

            try
            {
                //取主表关联字段、关联表和关联表中的关联字段
                string FPColumn = com.RowLst[0].ToString(); //主表中关联字段
                // RowLst[0] is the primary-side column as a whole, and RowLst[1] is "table$column"
                // for the related side. Fewer than two entries, or no "$", throws and ends in 0.
                string FRTable = com.RowLst[1].ToString().Split(new string[] { "$" }, StringSplitOptions.None)[0];//关联表
                string FRColumn = com.RowLst[1].ToString().Split(new string[] { "$" }, StringSplitOptions.None)[1];//关联表中的关联字段
                // Collects the requested relation attributes as ",name,name"; the leading comma is
                // cut before matching.
                string attrString = "";
                // MoreLst item 0 picks the integrity setting ("0", "1" or "2"). A value outside
                // those adds no name but still turns the attribute check on. An empty item is
                // skipped entirely.
                if (((com.MoreLst != null) && (com.MoreLst.Count >= 1)) && (com.MoreLst[0].ToString() != ""))
                {
                    switch (com.MoreLst[0].ToString())
                    {
                        //参照完整性
                        case "0":
                            attrString += ",dbEnforce";
                            break;
                        //唯一性
                        case "1":
                            attrString += ",dbRelationUnique";
                            break;
                        //不强制参照完整性//取消约束
                        case "2":
                            attrString += ",dbRelationDontEnforce";
                            break;
                    }
                    // Any non-empty item makes the matching relation's attributes mandatory, not
                    // just its presence.
                    checkAttribute = true;
                }
                // Item 1 picks cascading. ["0","2"] builds
                // ",dbEnforce,dbRelationUpdateCascade,dbRelationDeleteCascade".
                if (((com.MoreLst != null) && (com.MoreLst.Count >= 2)) && (com.MoreLst[1].ToString() != ""))
                {
                    switch (com.MoreLst[1].ToString())
                    {
                        case "0":
                            //级联更新 脚注返回2
                            attrString += ",dbRelationUpdateCascade";
                            break;
                        //级联删除脚注返回3
                        case "1":
                            attrString += ",dbRelationDeleteCascade";
                            break;
                        //级联更新脚注返回2。级联删除脚注返回3
                        case "2":
                            attrString += ",dbRelationUpdateCascade,dbRelationDeleteCascade";
                            break;
                    }
                    checkAttribute = true;
                }

                // Item 2 picks the join type, inner, left or right, as named in GetRelation.
                if (((com.MoreLst != null) && (com.MoreLst.Count >= 3)) && (com.MoreLst[2].ToString() != ""))
                {
                    switch (com.MoreLst[2].ToString())
                    {
                        //相同 内联接
                        case "0":
                            attrString += ",dbNoLeftRight";
                            break;
                        //与主表所有的记录内联接 左联接
                        case "1":
                            attrString += ",dbRelationLeft";
                            break;
                        //与关联表中的所有记录内连接  右连接
                        case "2":
                            attrString += ",dbRelationRight";
                            break;
                    }
                    checkAttribute = true;
                }

                //新建Access应用程序，VB打开数据库
                objAccess = new AccessOperate(dbCompletePath);
                // Opens the database in Access and walks its Relations collection by index; each
                // relation is fetched again through Relations(i).
                objAccDB = objAccess.CallMethod(objAccess.AccApp, "CurrentDb", null);
                objRelations = objAccess.GetPorperty(objAccDB, "Relations");
                Object RCount = objAccess.GetPorperty(objRelations, "Count");

                // The count is read once before the loop, and each Relations(i) call re-reads the
                // collection.
                for (int i = 0; i < int.Parse(RCount.ToString()); i++)
                {
                    objRelation = objAccess.GetPorperty(objAccDB, "Relations", new object[] { i });
                    string strForeignTable = objAccess.GetPorperty(objRelation, "ForeignTable").ToString();
                    string strTable = objAccess.GetPorperty(objRelation, "Table").ToString();
                    string strName = objAccess.GetPorperty(objRelation, "Name").ToString();
                    Object objAttr = objAccess.GetPorperty(objRelation, "Attributes");
                    // A relation qualifies when its Table equals TableName and its ForeignTable
                    // equals the related table, compared exactly.
                    if ((strTable == com.TableName) && (strForeignTable == FRTable))
                    {
                        // The field pairs of the qualifying relation are walked by index.
                        objFields = objAccess.GetPorperty(objRelation, "Fields");
                        string fCount = objAccess.GetPorperty(objFields, "Count").ToString();
                        for (int j = 0; j < int.Parse(fCount); j++)
                        {
                            objField = objAccess.GetPorperty(objRelation, "Fields", new object[] { j });
                            string strFieldName = objAccess.GetPorperty(objField, "Name").ToString();
                            string strForeignName = objAccess.GetPorperty(objField, "ForeignName").ToString();
                            // The field pair must match the primary column by Name and the related
                            // column by ForeignName.
                            if ((strFieldName == FPColumn) && (strForeignName == FRColumn))
                            {
                                //检测是否存在相应的关系属性
                                if (checkAttribute)
                                {
                                    // The leading comma is removed before matching. If
                                    // checkAttribute is set but no name was added, the string is
                                    // empty, Substring(1) throws, and the catch leads to 0.
                                    if (!IsExistRelation(attrString.Substring(1), objAttr))
                                    {
                                        isExist = false;
                                        Loger.LogNote("[CheckRelationAcc]" + com.ConventionName + "检测关联失败！");
                                        weightNo = 0;
                                        return weightNo;
                                    }
                                    else
                                    {
                                        isExist = true;
                                        Loger.LogNote("[CheckRelationAcc]" + com.ConventionName + "检测关联正确！");
                                        weightNo = com.QValue;
                                        return weightNo;
                                    }
                                }
                                else
                                {
                                    isExist = true;
                                    Loger.LogNote("[CheckRelationAcc]" + com.ConventionName + "检测关联正确！");
                                    weightNo = com.QValue;
                                    return weightNo;
                                }
                            }
                        }
                        // isExist is still false here, because every match returned above, so the
                        // first relation between the two tables decides. Without the field pair,
                        // the loop ends and the result is 0.
                        if (isExist)
                        {
                            continue;
                        }
                        break;
                    }
                    // Relations between other tables are skipped.
                    isExist = false;
                }

            }
            catch (Exception ex)
            {
                Loger.LogNote("[CheckRelationAcc]错误" + ex.Message + "！");
            }
            finally
            {
                objField = null;
                objFields = null;
                objRelation = null;
                objRelations = null;
                // Cleanup in order: drop the relation and field references, close the database in
                // Access, then quit the application.
                if (objAccDB != null)
                {
                    objAccess.CallMethod(objAccDB, "Close", null);
                }
                objAccDB = null;
                if (objAccess != null)
                {
                    objAccess.Quit();
                }
                objAccess = null;
                GC.Collect();
            }


            // Only exceptions reach here, and isExist is false then, so this path logs the failure
            // and returns 0.
            if (isExist)
            {
                Loger.LogNote("[CheckRelationAcc]" + com.ConventionName + "检测关联正确！");
                return com.QValue;
            }
            Loger.LogNote("[CheckRelationAcc]" + com.ConventionName + "检测关联失败！");
            return 0;
        }
            
        /// <summary>
        /// 检查关系关系属性方法，检测是否指定的关系中包含了字符串strRelation
        /// </summary>
        /// <param name="strRelation"></param>
        /// <param name="objAttributes"></param>
        /// <returns></returns>
        private bool IsExistRelation(string strRelation,Object objAttributes)
        {
            // Every requested attribute name must occur as a substring of the decoded attribute
            // string. For example, "dbEnforce,dbRelationDeleteCascade" passes for decoded text
            // containing both names.
            string[] attr = strRelation.Split(new string[] { "," }, StringSplitOptions.None);
            //调用获得指定的关系属性的方法
            string relation = GetRelation(objAttributes);
            // Order does not matter; the first missing name returns false.
            for (int i = 0; i < attr.Length; i++)
			{
			    if(!relation.Contains(attr[i]))
			    {
			        return false;
			    }
			}
            return true;
        }
        /// <summary>
        /// 该方法用来返回指定关系的属性(如: dbEnforce, dbRelationInherited)
        /// </summary>
        /// <param name="objAttributes">关系属性</param>
        /// <returns></returns>
        private string GetRelation(Object objAttributes)
        {
            // Decodes a numeric relation Attributes value into a comma-separated list of names,
            // one per tested bit group. For example, 4352 (4096 + 256) gives
            // "dbEnforce,dbRationNoInherited,dbRelationUpdateCascade,dbRelationDeleteCascade,dbNoLeftRight".
            long flag = 0, attributes = Convert.ToInt64(objAttributes.ToString());
            string strRelation = "";
            
            //检查最低位 0为“参照完整性”、1为“唯一性”、2为“不强制参照完整性”
            flag =attributes % 4;
            // The lowest two bits: 0, 1 and 2 each name one setting. Value 3 adds nothing, and the
            // result then starts with a comma.
            switch (flag)
            {
                case 0:
                    strRelation = "dbEnforce";
                    break;
                case 1:
                    strRelation = "dbRelationUnique";
                    break;
               case 2:
                    strRelation = "dbRelationDontEnforce";
                    break;
                default:
                    break;
            }

           //检查第三位 0为不继承、1为继承
           flag = attributes / 4 % 2;
            switch (flag)
            {
                case 0:
                    strRelation += ",dbRationNoInherited";
                    break;
                case 1:
                    strRelation += ",dbRelationInherited";
                    break;
            }
            //检查第9位 0为不支持更新、1为支持更新
            flag = attributes / 256 % 2;
            switch (flag)
            {
                case 0:
                    strRelation += ",dbNoUpdateCascade";
                    break;
                case 1:
                    strRelation += ",dbRelationUpdateCascade";
                    break;
            }
            //第12位 0为不支持删除、1为支持删除
            flag = attributes / 4096 % 2;
            switch (flag)
            {
                case 0:
                    strRelation += ",dbNoDeleteCascade";
                    break;
                case 1:
                   strRelation += ",dbRelationDeleteCascade";
                    break;
            }
            //第24位 0表示表之间的连接是内连接、1表示表之间的连接是左连接、2表示表之间的连接是右连接
            flag = attributes / (1024 * 1024 * 16) % 4;
            switch (flag)
            {
                case 0:
                    strRelation += ",dbNoLeftRight";
                    break;
                case 1:
                    strRelation +=",dbRelationLeft";
                    break;
                case 2:
                    strRelation +=",dbRelationRight";
                    break;
            }
            
            // The result always carries one name per bit group from bit 2 on, so IsExistRelation
            // can test for both the "on" and the "off" names.
            return strRelation;
        }

       /// <summary>
       /// 表中是否存在约定的字段属性
       /// </summary>
       /// <param name="com"></param>
       /// <returns></returns>
        public int Acc_CheckFieldSetAttr(WyAccessCom com)
        {
            // Reset for each entry, so after the loops contains says whether the last entry
            // checked matched.
            bool contains = false;
            string dbCompletePath = Path.Combine(com.TestPath, com.DbName);

            int weightNo = com.QValue;
            bool IfNumber = this.isNumber(weightNo.ToString());
            if (IfNumber == false)
            {
                Loger.LogNote("[fieldsetattr]" + com.ConventionName + "约定第3项书写有误！权值应该是一个大于0的整数！");
                return 0;
            }
            AccessOperate objAccess = null;
            Object objAccDB = null;
            Object objTableDefs = null;
            Object objFields = null;
            Object objField = null;
            Object objQueryDefs = null;
            Object objQueryDef = null;
            // The OleDb helper supplies the table names; the field properties themselves come
            // through the Access application opened below.
            AccessHelper acc = new AccessHelper();
            Loger.LogNote("[fieldsetattr]要打开的数据库路径为： " + dbCompletePath);
            try
            {
                acc.openConnection(dbCompletePath);
            }
            catch (Exception ex)
            {
                Loger.LogNote("[fieldsetattr]打开数据库错误：" + ex.Message);
                weightNo = 0;
                return weightNo;
            }
            try
            {
                // Table names are listed through OleDb, and then Access is started for the
                // property reads.
                List<string> tbNames = acc.GetTableNames(dbCompletePath);
                //检查表字段属性
                objAccess = new AccessOperate(dbCompletePath);
                // Both the helper's connection and the Access application stay open for the rest
                // of the method and are released in the finally.
                objAccDB = objAccess.CallMethod(objAccess.AccApp, "CurrentDb", null);
                foreach (string tableName in tbNames)
                {
                    // The table name is matched ignoring case, and only the first match is
                    // processed, because of the break after the entry loop.
                    if (com.TableName.ToUpper() == tableName.ToUpper())
                    {
                        foreach (object value in com.RowLst)
                        {
                            // Each entry must match on its own; a later match cannot cover an
                            // earlier failure, since a failed entry ends the loop.
                            contains = false;
                            // An entry reads "Prop = Value", with spaces around the parts trimmed.
                            // "Caption = Full name" gives the name "Caption" and the value "Full
                            // name". An entry without "=" throws into the outer catch.
                            string propName = value.ToString().Split(new string[] { "=" }, StringSplitOptions.None)[0].Trim();
                            string propValue = value.ToString().Split(new string[] { "=" }, StringSplitOptions.None)[1].Trim();
                            // The table definition and its Fields collection are fetched again for
                            // every entry.
                            objTableDefs = objAccess.GetPorperty(objAccDB, "TableDefs", new object[] { com.TableName });
                            objFields = objAccess.GetPorperty(objTableDefs, "Fields");
                            string fCount = objAccess.GetPorperty(objFields, "Count").ToString();
                            // Fields are walked by index. Only the field named exactly ColumnName
                            // has the property read, and its text is compared exactly with the
                            // expected value. A mismatch only moves on to the next field.
                            for (int i = 0; i < int.Parse(fCount); i++)
                            {
                                try
                                {
                                    objField = objAccess.GetPorperty(objTableDefs, "Fields", new object[] { i });
                                    string fieldName = objAccess.GetPorperty(objField, "Name").ToString();
                                    //判断是否有该字段
                                    if (com.ColumnName == fieldName)
                                    {
                                        try
                                        {
                                            // A property lookup that throws, for example for a
                                            // name the field does not carry, returns 0 at once
                                            // instead of trying further fields.
                                            Object objProp = objAccess.GetPorperty(objField, "Properties", new object[] { propName });
                                            if (objAccess.GetPorperty(objProp, "Value").ToString() == propValue)
                                            {
                                                contains = true;
                                                break;
                                            }
                                            // A mismatch only moves on to the next field, so a
                                            // duplicate field name could still match.
                                            continue;
                                        }
                                        catch (Exception ex)
                                        {
                                            Loger.LogNote("[fieldsetattr]错误" + ex.Message + "！");
                                            weightNo = 0;
                                            return weightNo;
                                        }
                                    }
                                }
                                catch //如果没有这个字段就跳过 
                                {
                                }
                            }
                            // An entry that found no match ends the loop with contains false.
                            if (!contains)
                            {
                                break;
                            }
                        }
                        // Only the first table whose name matches is checked.
                        break;
                    }
                }
                // Saved queries are checked next. A query with the same name, ignoring case, gets
                // the same entry checks on its output fields, and its result replaces the table's.
                // A table that passed can still end at 0 if a same-named query fails.
                objQueryDefs = objAccess.GetPorperty(objAccDB, "QueryDefs");
                string qCount = objAccess.GetPorperty(objQueryDefs, "Count").ToString();
                for (int i = 0; i < int.Parse(qCount); i++)
                {
                    objQueryDef = objAccess.GetPorperty(objAccDB, "QueryDefs", new object[] { i });
                    // Queries with other names leave contains as the table check set it.
                    if (objAccess.GetPorperty(objQueryDef, "Name").ToString().ToUpper() == com.TableName.ToUpper())
                    {
                        foreach (object value in com.RowLst)
                        {
                            // Same per-entry reset and "Prop = Value" parsing as for tables.
                            contains = false;
                            string propName = value.ToString().Split(new string[] { "=" }, StringSplitOptions.None)[0].Trim();
                            string propValue = value.ToString().Split(new string[] { "=" }, StringSplitOptions.None)[1].Trim();
                            objFields = objAccess.GetPorperty(objQueryDef, "Fields");
                            string fCount = objAccess.GetPorperty(objFields, "Count").ToString();
                            for (int j = 0; j < int.Parse(fCount); j++)
                            {
                                try
                                {
                                    objField = objAccess.GetPorperty(objQueryDef, "Fields", new object[] { j });
                                    string fieldName = objAccess.GetPorperty(objField, "Name").ToString();
                                    if (com.ColumnName == fieldName)
                                    {
                                        try
                                        {
                                            Object objProp = objAccess.GetPorperty(objField, "Properties", new object[] { propName });
                                            if (objAccess.GetPorperty(objProp, "Value").ToString() == propValue)
                                            {
                                                contains = true;
                                                break;
                                            }
                                            continue;
                                        }
                                        catch (Exception ex)
                                        {
                                            Loger.LogNote("[fieldsetattr]错误" + ex.Message + "！");
                                            weightNo = 0;
                                            return weightNo;
                                        }
                                    }
                                }
                                catch  //如果没有这个字段就跳过 
                                {
                                }
                            }
                            if (!contains)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Loger.LogNote("[fieldsetattr]错误" + ex.Message + "！");
            }
            finally
            {
                // The Access references are dropped and the database closed before Quit, and only
                // then is the OleDb connection closed.
                objQueryDef = null;
                objQueryDefs = null;
                objField = null;
                objFields = null;
                objTableDefs = null;
                if (objAccDB != null)
                {
                    objAccess.CallMethod(objAccDB, "Close", null);
                }
                objAccDB = null;
                if (objAccess != null)
                {
                    objAccess.Quit();
                }
                objAccess = null;

                // The helper's connection is closed only when still open, after Access has been
                // shut down.
                if (acc.conn.State == System.Data.ConnectionState.Open)
                {
                    acc.conn.Close();
                }
                acc = null;
                GC.Collect();
            }
            // The result is read from contains after cleanup, for both normal completion and
            // logged exceptions.
            if (contains)
            {
                Loger.LogNote("[fieldsetattr]检测字段属性正确！");
                return com.QValue;
            }
            Loger.LogNote("[fieldsetattr]检测字段属性错误！");
            return 0;
        }

       /// <summary>
       /// 检查约定的表结构包括名称的检查
       /// </summary>
       /// <param name="com"></param>
       /// <returns></returns>
        public int Acc_TableAttr(WyAccessCom com)
        {
            // Reset per entry, so at the end it reflects the last entry checked; any failure
            // breaks out with false.
            bool contains = false;
            string dbCompletePath = Path.Combine(com.TestPath, com.DbName);

            int weightNo = com.QValue;
            AccessHelper acc = null;
            bool IfNumber = this.isNumber(weightNo.ToString());
            if (IfNumber == false)
            {
                Loger.LogNote("[Tableattr]" + com.ConventionName + "约定第3项书写有误！权值应该是一个大于0的整数！");
                return 0;
            }
            try
            {
                // GetTableAttribute maps attribute names to their values for the table. An
                // exception anywhere in the try returns 0 after the finally.
                acc = new AccessHelper();
                Dictionary<string, string> tableInfoDic = new Dictionary<string, string>();
                // The dictionary created on the line above is replaced by the one the helper
                // returns.
                tableInfoDic = acc.GetTableAttribute(com.TableName, dbCompletePath);
                foreach (object value in com.RowLst)
                {
                    // Entries read "name = value" with both sides trimmed. The name must be a key
                    // of the map, and the mapped text must equal the value exactly. An empty
                    // RowLst leaves contains false and scores 0.
                    contains = false;
                    string nameValue = value.ToString().Split(new string[] { "=" }, StringSplitOptions.None)[0].Trim();
                    string attrValue = value.ToString().Split(new string[] { "=" }, StringSplitOptions.None)[1].Trim();
                    // The keys are scanned for an exact, case-sensitive match with the name.
                    foreach (string keyValue in tableInfoDic.Keys)
                    {
                        if (keyValue == nameValue)
                        {
                            if (tableInfoDic[keyValue].ToString() == attrValue)
                            {
                                contains = true;
                                break;
                            }
                            contains = false;
                        }
                    }
                    // The first entry without an equal attribute ends the loop with contains
                    // false.
                    if (!contains)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Loger.LogNote("[Tableattr]错误" + ex.Message + "！");
                weightNo = 0;
                return weightNo;
            }
            finally
            {
                // The helper's connection is closed only if still open.
                if (acc.conn.State == System.Data.ConnectionState.Open)
                {
                    acc.conn.Close();
                }
                acc = null;
                GC.Collect();
            }
            // Decided after cleanup; exceptions have already returned 0 from the catch.
            if (contains)
            {
                Loger.LogNote("[Tableattr]" + com.ConventionName + " 检测表属性正确！");
                return com.QValue;
            }
            Loger.LogNote("[Tableattr]" + com.ConventionName + " 检测表属性错误！");
            return 0;
        }

      
        /// <summary>
        /// Compares a table's ValidationRule and ValidationText with "VR ..." and "VT ..." entries
        /// in RowLst. The table is named by MoreLst[0], not by TableName.
        /// </summary>
        public int Acc_CheckTableValidation(WyAccessCom com)
        {
            bool flag = false;
            string dbCompletePath = Path.Combine(com.TestPath, com.DbName);
            int weightNo = com.QValue;
            bool IfNumber = this.isNumber(weightNo.ToString());
            if (IfNumber == false)
            {
                Loger.LogNote("[CheckTbVal]" + com.ConventionName + "约定第3项书写有误！权值应该是一个大于0的整数！");
                return 0;
            }
            //SetTabValidation,表名,#VR 有效规则#VT 验证文本
            if ((com.MoreLst == null) || ((com.MoreLst != null) && (com.MoreLst.Count == 0)) || (com.RowLst == null))//判断约定项是否存在
            {
                // Without a MoreLst item there is no table to open, and without RowLst nothing to
                // compare, so the check fails before Access starts.
                Loger.LogNote("[CheckTbVal]检测表中有效性规则错误！");
                return 0;
            }
            Loger.LogNote("[CheckTbVal]数据库路径" + dbCompletePath + "！");
            AccessOperate objAccess = null;
            Object objAccDB = null;
            Object objTableDef = null;
            try
            {
                //取有效性规则和验证文本
                objAccess = new AccessOperate(dbCompletePath);
                objAccDB = objAccess.CallMethod(objAccess.AccApp, "CurrentDb", null);
                // The table definition is looked up by MoreLst[0]; an unknown name throws into the
                // catch.
                objTableDef = objAccess.GetPorperty(objAccDB, "TableDefs", new object[] { com.MoreLst[0].ToString() });
                foreach (object value in com.RowLst)
                {
                    // The value is the whole rest of the line after the keyword and its space, so
                    // "VR >0 And <10" is compared as ">0 And <10".
                    string valName = value.ToString().Split(new string[] { " " }, StringSplitOptions.None)[0].Trim();
                    string valValue = value.ToString().Split(new string[] { " " }, 2, StringSplitOptions.None)[1].Trim();
                    // A VR entry must equal the ValidationRule text exactly, including case and
                    // spacing. A match moves on, and a mismatch stops with flag false.
                    if (valName == "VR")
                    {
                        //有效规则
                        Object valRule = objAccess.GetPorperty(objTableDef, "ValidationRule");
                        // The rule text is compared exactly, with no normalisation of case or
                        // spacing.
                        if ((valValue == valRule.ToString()))
                        {
                            flag = true;
                            continue;
                        }
                        flag = false;
                        break;
                    }
                    //验证文本
                    if (valName == "VT")
                    {
                        // A VT entry is compared with ValidationText the same way. Entries
                        // starting with any other word leave flag unchanged, so a list with only
                        // such entries scores 0. An entry with no space throws on index [1], and
                        // flag keeps its last value.
                        Object valText = objAccess.GetPorperty(objTableDef, "ValidationText");
                        if ((valValue == valText.ToString()))
                        {
                            flag = true;
                        }
                        else
                        {
                            flag = false;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the result still comes from flag after cleanup.
                Loger.LogNote("[CheckTbVal]错误" + ex.Message + "！");
            }
            finally
            {
                // The table-definition reference is dropped and the database closed before Access
                // is quit.
                objTableDef = null;
                if (objAccDB != null)
                {
                    objAccess.CallMethod(objAccDB, "Close", null);
                }
                objAccDB = null;
                if (objAccess != null)
                {
                    objAccess.Quit();
                }
                objAccess = null;

                GC.Collect();
            }

            // true only if the last VR or VT entry processed matched and no earlier one failed.
            if (flag)
            {
                Loger.LogNote("[CheckTbVal]检测表中有效性规则正确！");

                return com.QValue;
            }
            Loger.LogNote("[CheckTbVal]检测表中有效性规则错误！");

            return 0;
        }


        /// <summary>
        /// 检查表单例属性
        /// </summary>
        /// <param name="com">约定语句</param>
        /// <returns></returns>
        public int CheckFormProperty(WyAccessCom com)
        {
            // Set per entry, so after the loop it reflects the last entry checked; the first
            // failing entry breaks out with false.
            bool result = false;

            int weightNo = com.QValue;
            bool IfNumber = this.isNumber(weightNo.ToString());
            if (IfNumber == false)
            {
                Loger.LogNote("[FormProperty]" + com.ConventionName + "约定第3项书写有误！权值应该是一个大于0的整数！");
                return 0;
            }
            string dbCompletePath = Path.Combine(com.TestPath, com.DbName);

            AccessOperate objAccess = null;
            Object objAllForms = null;
            Object objDoCmd = null;
            Object objCount = null;
            Object objForm = null;
            Object objOpenForm = null;
            try
            {
                // Opens the database in Access; forms are reached through AccDBs.AllForms, and the
                // form is opened through the application's DoCmd object.
                objAccess = new AccessOperate(dbCompletePath);
                // AllForms lists the forms stored in the database, whether or not they are open.
                objAllForms = objAccess.GetPorperty(objAccess.AccDBs, "AllForms");//取窗体集合
                objDoCmd = objAccess.GetPorperty(objAccess.AccApp, "DoCmd");//取DoCmd
                objCount = objAccess.GetPorperty(objAllForms, "Count");//取窗体的数量
                // Forms are walked by index, and their names are compared trimmed and upper-cased
                // with MoreLst[0]; a null MoreLst throws into the catch.
                for (int i = 0; i < int.Parse(objCount.ToString()); i++)
                {
                    objForm = objAccess.GetPorperty(objAllForms, "Item", new object[] { i });//取i 窗体
                    string strFormName = objAccess.GetPorperty(objForm, "Name").ToString().Trim().ToUpper();//窗体名称
                    // Only the first form with that name is opened and checked; the method returns
                    // from inside this block.
                    if (strFormName == com.MoreLst[0].ToString().Trim().ToUpper())
                    {
                        //对需要检查的窗体执行打开操作
                        objAccess.CallMethod(objDoCmd, "OpenForm", new object[] { strFormName, 1 });
                        // After OpenForm with the name and 1, the item at index 0 of the
                        // application's Forms collection is taken as the form whose properties are
                        // read.
                        objOpenForm = objAccess.GetPorperty(objAccess.AccApp, "Forms", new object[] { 0 });//当前窗体

                        //检查具体窗体的属性
                        foreach (string value in com.RowLst)
                        {
                            // Each entry reads "Key=Value". The key is matched ignoring case, and
                            // the value is compared upper-cased with the property's trimmed,
                            // upper-cased text. Only the text between the first and second "=" is
                            // used as the value.
                            result = false;
                            // An entry without "=" throws on temp[1] in most cases, which the
                            // catch logs.
                            string[] temp = value.Split(new string[] { "=" }, StringSplitOptions.None);
                            // An unknown key matches no case, leaves result false and fails the
                            // whole check.
                            switch (temp[0].ToUpper())
                            {
                                case "T":
                                    string strTitle = objAccess.GetPorperty(objOpenForm, "Caption").ToString().Trim().ToUpper();
                                    if (temp[1].ToUpper() == strTitle)
                                    {
                                        result = true;
                                    }
                                    break;
                                case "D":
                                    string strDataSource = objAccess.GetPorperty(objOpenForm, "RecordSource").ToString().Trim().ToUpper();
                                    if (temp[1].ToUpper() == strDataSource)
                                    {
                                        result = true;
                                    }
                                    break;
                                case "N":
                                    string strNavigational = objAccess.GetPorperty(objOpenForm, "NavigationButtons").ToString().Trim().ToUpper();
                                    if (temp[1].ToUpper() == strNavigational)
                                    {
                                        result = true;
                                    }
                                    break;
                                case "S":
                                    string strScrollBar = objAccess.GetPorperty(objOpenForm, "ScrollBars").ToString().Trim().ToUpper();
                                    if (temp[1].ToUpper() == strScrollBar)
                                    {
                                        result = true;
                                    }
                                    break;
                                case "P":
                                    string strPicture = objAccess.GetPorperty(objOpenForm, "Picture").ToString().Trim().ToUpper();
                                    if (temp[1].ToUpper() == strPicture)
                                    {
                                        result = true;
                                    }
                                    break;
                                case "L":
                                    string strLine = objAccess.GetPorperty(objOpenForm, "DividingLines").ToString().Trim().ToUpper();
                                    if (temp[1].ToUpper() == strLine)
                                    {
                                        result = true;
                                    }
                                    break;
                                case "B":
                                    string strBorder = objAccess.GetPorperty(objOpenForm, "BorderStyle").ToString().Trim().ToUpper();
                                    if (temp[1].ToUpper() == strBorder)
                                    {
                                        result = true;
                                    }
                                    break;
                                case "C":
                                    string strFormCloseButton = objAccess.GetPorperty(objOpenForm, "CloseButton").ToString().Trim().ToUpper();
                                    if (temp[1].ToUpper() == strFormCloseButton)
                                    {
                                        result = true;
                                    }
                                    break;
                                case "R":
                                    string strRecordSelector = objAccess.GetPorperty(objOpenForm, "RecordSelectors").ToString().Trim().ToUpper();
                                    if (temp[1].ToUpper() == strRecordSelector)
                                    {
                                        result = true;
                                    }
                                    break;
                                case "AA":
                                    string strAddOfAllow = objAccess.GetPorperty(objOpenForm, "AllowAdditions").ToString().Trim().ToUpper();
                                    // The AllowAdditions text is reduced to "0" for False and "1"
                                    // for anything else, so this key expects "AA=0" or "AA=1".
                                    if (strAddOfAllow.ToUpper() == "FALSE")
                                    {
                                        strAddOfAllow = "0";
                                    }
                                    else
                                    {
                                        strAddOfAllow = "1";
                                    }
                                    if (temp[1].ToUpper() == strAddOfAllow)
                                    {
                                        result = true;
                                    }
                                    break;
                                case "AD":
                                    string strDelOfAllow = objAccess.GetPorperty(objOpenForm, "AllowDeletions").ToString().Trim().ToUpper();
                                    if (temp[1].ToUpper() == strDelOfAllow)
                                    {
                                        result = true;
                                    }
                                    break;
                                case "AE":
                                    string strEditOfAllow = objAccess.GetPorperty(objOpenForm, "AllowEdits").ToString().Trim().ToUpper();
                                    if (temp[1].ToUpper() == strEditOfAllow)
                                    {
                                        result = true;
                                    }
                                    break;
                                case "AF":
                                    string strFilterOfAllow = objAccess.GetPorperty(objOpenForm, "AllowFilters").ToString().Trim().ToUpper();
                                    if (temp[1].ToUpper() == strFilterOfAllow)
                                    {
                                        result = true;
                                    }
                                    break;
                                case "F":
                                    string strFilter = objAccess.GetPorperty(objOpenForm, "Filter").ToString().Trim().ToUpper();
                                    // The filter is taken from everything after the first two
                                    // characters, so a filter that itself contains "=" stays
                                    // whole. "F=[Qty]=5" is compared as "[QTY]=5". This relies on
                                    // the entry starting with "F=".
                                    if (value.Substring(2).ToUpper() == strFilter)
                                    {
                                        result = true;
                                    }
                                    break;
                                case "CB":
                                    string strControlBox = objAccess.GetPorperty(objOpenForm, "ControlBox").ToString().Trim().ToUpper();
                                    if (temp[1].ToUpper() == strControlBox)
                                    {
                                        result = true;
                                    }
                                    break;
                                case "CP":
                                    string strPictureCoverOrAll = objAccess.GetPorperty(objOpenForm, "PictureTiling").ToString().Trim().ToUpper();
                                    if (temp[1].ToUpper() == strPictureCoverOrAll)
                                    {
                                        result = true;
                                    }
                                    break;
                                default:
                                    break;
                            }
                            // The first property that does not match stops the property loop with
                            // result false.
                            if (!result)
                            {
                                break;
                            }
                        }
                        // The outcome is decided by the first form with the requested name, and
                        // the method returns here.
                        if (!result)
                        {
                            Loger.LogNote("[FormProperty]检测窗体属性错误！");
                            weightNo = 0;
                            return weightNo;
                        }
                        else
                        {
                            Loger.LogNote("[FormProperty]检测窗体属性正确！");
                            weightNo = com.QValue;
                            return weightNo;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Loger.LogNote("[FormProperty]错误" + ex.Message + "！");
            }
            finally
            {
                objOpenForm = null;
                objForm = null;
                objDoCmd = null;
                objAllForms = null;
                // Only the application is quit here; no CurrentDb object was taken, so there is no
                // database object to close.
                if (objAccess != null)
                {
                    objAccess.Quit();
                }
                objAccess = null;
                GC.Collect();
            }
           
            // Reached when no form had the name, or after an exception; result then holds its last
            // value and decides the score.
            if (!result)
            {
                Loger.LogNote("[FormProperty]检测窗体属性错误！");
                return 0;
            }
            Loger.LogNote("[FormProperty]检测窗体属性正确！");
            return com.QValue;
        }

       
        /// <summary>
        /// 检查约定QUeryOrder，Q,查询名称，$表名#字段1#字段2#字段3
        /// </summary>
        /// <returns></returns>
        public int CheckQueryOrder(WyAccessCom com)
        {
            // Carries the verdict for the matching query; queries with other names reset it to
            // false.
            bool contains = false;
            string dbCompletePath = Path.Combine(com.TestPath, com.DbName);

            int weightNo = com.QValue;
            bool IfNumber = this.isNumber(weightNo.ToString());
            if (IfNumber == false)
            {
                Loger.LogNote("[QueryOrder]" + com.ConventionName + "约定第3项书写有误！权值应该是一个大于0的整数！");
                return 0;
            }
            Loger.LogNote("[QueryOrder]要打开的数据库路径为： " + dbCompletePath);
            AccessOperate objAccess = null;
            Object objAccDB = null;
            Object objQueryDefs = null;
            Object objQueryDef = null;

            try
            {
                // Opens the database in Access and walks QueryDefs by index, looking for the query
                // named by MoreLst[0], ignoring case.
                objAccess = new AccessOperate(dbCompletePath);
                objAccDB = objAccess.CallMethod(objAccess.AccApp, "CurrentDb", null);
                objQueryDefs = objAccess.GetPorperty(objAccDB, "QueryDefs");//取查询集合
                string qCount = objAccess.GetPorperty(objQueryDefs, "Count").ToString();//取得查询数量
                // The count is read once; each query is fetched again through QueryDefs(i).
                for (int i = 0; i < int.Parse(qCount); i++)
                {
                    objQueryDef = objAccess.GetPorperty(objAccDB, "QueryDefs", new object[] { i });//指定指定序号的查询
                    //检查约定的查询项是否存在
                    if (objAccess.GetPorperty(objQueryDef, "Name").ToString().ToUpper() == com.MoreLst[0].ToString().ToUpper())
                    {
                        // The query's SQL text; line breaks become spaces so that "Field" and
                        // "DESC" separated by a line break still match "Field DESC".
                        string strSQL = objAccess.GetPorperty(objQueryDef, "SQL").ToString(); //查询的SQL语句
                        //take all "\r\n"
                        strSQL = strSQL.Replace("\r\n", " ");
                        // Each RowLst entry is checked against the same SQL text, in order.
                        foreach (object value in com.RowLst)
                        {
                            // Entries read "Field=flag": "1" asks for ascending order, "2" for
                            // descending, and any other value for the field not to appear in the
                            // ordering. Both parts are trimmed, and all searches are
                            // case-sensitive.
                            string[] temp = ((string)value).Split(new string[] { "=" }, StringSplitOptions.None);
                            string strField = temp[0].Trim();//字段名称
                            string strFlag = temp[1].Trim();//排序标记

                            if (strFlag == "1")//升序
                            {
                                // Ascending only needs ORDER BY to exist and the field name to
                                // appear anywhere in the SQL; an entry that does not match fails
                                // the check.
                                if (strSQL.LastIndexOf("ORDER BY") != -1)
                                {
                                    if (strSQL.Contains(strField) || strSQL.Contains(strField + " ASC"))
                                    {
                                        contains = true;
                                        continue;
                                    }
                                }
                                contains = false;
                                break;
                            }
                            else if (strFlag == "2")//降序
                            {
                                // Descending needs "ORDER BY" present and the exact text field
                                // name, space, "DESC" somewhere in the SQL.
                                if (strSQL.LastIndexOf("ORDER BY") != -1)
                                {
                                    if (strSQL.Contains(strField + " DESC"))
                                    {
                                        contains = true;
                                        continue;
                                    }
                                    contains = false;
                                    break;
                                }
                                // With no ORDER BY, a descending entry fails the check.
                                contains = false;
                                break;
                            }
                            else//无序
                            {
                                // The field must not appear after the last "ORDER BY". For "SELECT
                                // A, B FROM T ORDER BY B", "A=0" passes and "B=0" fails. A query
                                // without ORDER BY passes any such entry.
                                int indexSQLOrder = strSQL.LastIndexOf("ORDER BY");
                                if (indexSQLOrder != -1)
                                {
                                    // strSQL is cut down to the ORDER BY tail, so entries after
                                    // this one search only that tail; the tail still starts with
                                    // "ORDER BY", so the ascending and descending checks still
                                    // find it.
                                    strSQL = strSQL.Substring(indexSQLOrder).Trim();
                                    if (strSQL.Contains(strField))
                                    {
                                        contains = false;
                                        break;
                                    }
                                    // A pass here does not end the loop, so later entries still
                                    // run.
                                    contains = true;
                                }
                                else
                                {
                                    contains = true;
                                }
                            }
                        }
                        // The loop stops after the first query with the name, so its verdict is
                        // not reset by the queries that follow.
                        break;
                    }
                    // A query with another name resets the verdict, so when no query has the name
                    // the result is false.
                    contains = false;
                }
                // The try returns on both outcomes, so the code after the finally runs only after
                // an exception.
                if (contains)
                {
                    Loger.LogNote("[QueryOrder]检测查询的排序正确！");
                    weightNo = com.QValue;
                    return weightNo;
                }
                Loger.LogNote("[QueryOrder]检测查询的排序失败！");
                weightNo = 0;
                return weightNo;
            }
            catch (Exception ex)
            {
                Loger.LogNote("[QueryOrder]错误：" + ex.Message);
                contains = false;
            }
            finally
            {
                // The database is closed through Access before the application quits.
                if (objAccDB != null)
                {
                    objAccess.CallMethod(objAccDB, "Close", null);
                }
                objAccDB = null;
                objQueryDefs = null;
                objQueryDef = null;
                if (objAccess != null)
                {
                    objAccess.Quit();
                }
                objAccess = null;
                GC.Collect();
            }
            
            // Reached only after the catch, which set contains to false, so this path logs the
            // failure and returns 0.
            if (contains)
            {
                Loger.LogNote("[QueryOrder]检测查询的排序正确！");
                return com.QValue;
            }
            Loger.LogNote("[QueryOrder]检测查询的排序失败！");
            return 0;
            }

      
        /// <summary>
        /// 检查约定的checkbox
        /// </summary>
        /// <returns></returns>
        public int CheckCheckBox(WyAccessCom com)
        {
            // Becomes true only when the control is found with the expected source and type;
            // returns from inside the loop decide most outcomes.
            bool isExist = false;
            string dbCompletePath = Path.Combine(com.TestPath, com.DbName);

            int weightNo = com.QValue;
            bool IfNumber = this.isNumber(weightNo.ToString());
            if (IfNumber == false)
            {
                Loger.LogNote("[checkbox]" + com.ConventionName + "约定第3项书写有误！权值应该是一个大于0的整数！");
                return 0;
            }
            Loger.LogNote("[QueryOrder]要打开的数据库路径为： " + dbCompletePath);
            // MoreLst gives the object type ("1" for a form, "2" for a report), the form or report
            // name and the control name. These reads sit before the try, so a null MoreLst or one
            // with fewer than three items throws to the caller instead of returning 0.
            string formType = com.MoreLst[0].ToString();//窗体类型
            string strTargetForm = com.MoreLst[1].ToString();//窗体名称
            string strName = com.MoreLst[2].ToString();//窗体中复选框的名称
            AccessOperate objAccess = null;
            Object objAllForms = null;
            Object objCount = null;
            Object objForm = null;
            Object objDoCmd = null;
            Object objAllControls = null;
            Object objCNumber = null;
            Object objAccControl = null;
            Object objOpenForm = null;

            try
            {
                objAccess = new AccessOperate(dbCompletePath);
                //获取对应的窗体集合或者报表集合
                 if (formType.Trim() == "1")
                {
                    // The type text, trimmed, selects AllForms or AllReports; any other value
                    // leaves the collection null for the Count read below.
                    objAllForms = objAccess.GetPorperty(objAccess.AccDBs, "AllForms");
                }
                else if (formType.Trim() == "2")
                {
                    objAllForms = objAccess.GetPorperty(objAccess.AccDBs, "AllReports");
                }
                // The collection is walked by index and names are compared upper-cased with the
                // requested name.
                objCount = objAccess.GetPorperty(objAllForms, "Count");
                for (int i = 0; i < int.Parse(objCount.ToString()); i++)
                {
                    objForm = objAccess.GetPorperty(objAllForms, "Item", new object[] { i });
                    string strFormName = objAccess.GetPorperty(objForm, "Name").ToString().Trim().ToUpper();
                    // Only the first form or report with the name is opened and searched.
                    if (strFormName.ToUpper() == strTargetForm.ToUpper())
                    {
                        // The form or report is opened through DoCmd with the name and 1, and the
                        // item at index 0 of Forms or Reports is taken as the object whose
                        // controls are read. Here the type is compared without trimming.
                        objDoCmd = objAccess.GetPorperty(objAccess.AccApp, "DoCmd");
                        if (formType == "1")
                        {
                            objAccess.CallMethod(objDoCmd, "OpenForm", new object[] { strFormName, 1 });//打开窗体
                            objOpenForm = objAccess.GetPorperty(objAccess.AccApp, "Forms", new object[] { 0 });
                        }
                        else if (formType == "2")
                        {
                            objAccess.CallMethod(objDoCmd, "OpenReport", new object[] { strFormName, 1 });//打开报表
                            objOpenForm = objAccess.GetPorperty(objAccess.AccApp, "Reports", new object[] { 0 });
                        }
                        // The controls are walked by index and matched by name, ignoring case.
                        objAllControls = objAccess.GetPorperty(objOpenForm, "Controls");//窗体中所有控件
                        objCNumber = objAccess.GetPorperty(objAllControls, "Count");
                        for (int j = 0; j < int.Parse(objCNumber.ToString()); j++)
                        {
                            objAccControl = objAccess.GetPorperty(objAllControls, "Item", new object[] { j });
                            if (objAccess.GetPorperty(objAccControl, "Name").ToString().ToUpper() == strName.ToUpper())
                            {
                                // The control's ControlSource is compared, ignoring case, with the
                                // trimmed text after the first "=" of RowLst[0]. Its ControlType
                                // text must also be exactly "106". "Source=Paid" passes for a
                                // control bound to "paid" of that type.
                                string strControlSource = objAccess.GetPorperty(objAccControl, "ControlSource").ToString();
                                string strControlType = objAccess.GetPorperty(objAccControl, "ControlType").ToString();
                                string[] tempSt = com.RowLst[0].ToString().Split(new string[] { "=" }, StringSplitOptions.None);
                                // Both conditions must hold. The first control with the name
                                // returns from the method either way, awarding the weight or 0.
                                if ((strControlSource.ToUpper() == tempSt[1].Trim().ToUpper()) && strControlType == "106")
                                {
                                    isExist = true;//设置成功标志
                                    Loger.LogNote("[checkbox]检测复选框的数据源！");
                                    weightNo = com.QValue;
                                    return weightNo;
                                }
                                isExist = false;
                                Loger.LogNote("[checkbox]检测复选框的数据源！");
                                weightNo = 0;
                                return weightNo;
                            }
                            // Reset for each control whose name differs, so finishing the loop
                            // means the control was not found.
                            isExist = false;
                        }
                        // A matching form without the control stops the search, and the method
                        // falls through to the 0 result.
                        if (isExist)
                        {
                            continue;
                        }
                        break;
                    }
                    // Forms or reports with other names are skipped.
                    isExist = false;
                }
            }
            catch (Exception ex)
            {
                Loger.LogNote("[checkbox]错误：" + ex.Message);
            }
            finally
            {
                // The control, form and collection references are dropped and Access is quit; no
                // database object was taken, so none is closed.
                objCount = null;
                objAllControls = null;
                objAccControl = null;
                objAllForms = null;
                objOpenForm = null;
                objForm = null;
                objCNumber = null;
                objDoCmd = null;
                if (objAccess != null)
                {
                    objAccess.Quit();
                }
                objAccess = null;
                GC.Collect();
            }
            // Reached when nothing matched or after an exception; isExist is false on those paths,
            // so 0 is returned.
            if (!isExist)
            {
                Loger.LogNote("[checkbox]检测复选框的数据源错误！");
                return 0;
            }
            Loger.LogNote("[checkbox]检测复选框的数据源正确！");
            return com.QValue;
            }

        #endregion
    }
}
