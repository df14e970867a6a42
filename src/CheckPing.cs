/*
 * Scores an Access database file against expectation records. Each check method takes a
 * WyAccessCom, builds the file path from TestPath and DbName, and inspects one kind of object: a
 * saved query, a query result, a report, a form, a control, a macro, a table field, an application
 * option or a plain text file. It returns com.QValue when the expectation holds and 0 otherwise,
 * logging the outcome through Loger. Query SQL is read over the OLE DB connection in the shared
 * AccessHelper field through the "Views" and "Procedures" schema tables. Object collections and
 * properties are reached through an AccessOperate instance that is quit in a finally block.
 * Methods that use the helper close its connection and set the field to null on exit, so one
 * instance can run only one of them.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text.RegularExpressions;
namespace MileBex
{
    class CheckPing
    {
        /// <summary>
        /// Shared OLE DB helper for the schema-based query checks and CheckQueryNewTable.
        /// openConnection opens its conn at the start of a check, and that check's finally block
        /// closes it and then sets this field to null. A second helper-based check on the same
        /// instance therefore finds no helper, so each of these checks needs a fresh CheckPing.
        /// </summary>
        AccessHelper help=new AccessHelper();
        /// <summary>
        /// Turns text into an Int32 for validating expectation items, returning -1 whenever
        /// Convert.ToInt32 throws, as for "abc" or for "3000000000", which is too large for Int32.
        /// A literal "-1" also yields -1 and other negative values come back unchanged, so callers
        /// can only use the result as a sign test. CheckQueryType rejects results below 0, and
        /// CheckQueryPar rejects results of 0 or below.
        /// </summary>
        public int isNumber(string numStr)
        {
            try
            {
                return Convert.ToInt32(numStr);
            }
            catch
            {
                // The catch takes every exception type, so format errors and overflow errors both
                // end up as the same -1.
                return -1;
            }
        }
        /// <summary>
        /// 检测数据库中的数据查询的名称是否正确
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public int CheckQueryName(WyAccessCom com)
        {
            // The expectation must carry exactly one extra item, the query name. A null list or
            // any other count scores 0 before Access is started, so a malformed record never opens
            // the database.
            if (com.MoreLst == null || com.MoreLst.Count != 1)
            {
                Loger.LogNote(string.Format("[CheckQueryName]{0}约定项数不符合要求,该约定应该包只含5项！", com.ConventionName));
                return 0;
            }
            Loger.LogNote(string.Format("[CheckQueryName]已经执行完约定的检测工作"));
            // Path.Combine joins the grading folder and the database file name. Every method in
            // this class locates its file this way.
            string path = Path.Combine(com.TestPath, com.DbName);
            Loger.LogNote("[CheckQueryName]要打开的数据库路径为： " + path);
            AccessOperate accOper = null;
            object currDb = null;
            object queryDefs = null;
            object queryCount = null;
            object queryDef = null;
            try
            {
                Loger.LogNote("[CheckQueryName]---开始判断查询名称了---");
                // Creating AccessOperate opens the file and sits inside the try, so a failure to
                // open is logged by the catch and scored 0. If the constructor throws, accOper
                // stays null and the finally block skips Quit.
                accOper = new AccessOperate(path);
                // CurrentData is read from the application object, and its AllQueries collection
                // lists the saved queries that the loop below searches.
                currDb = accOper.GetPorperty(accOper.AccApp, "CurrentData");
                queryDefs = accOper.GetPorperty(currDb, "AllQueries");
                queryCount = accOper.GetPorperty(queryDefs, "Count");
                // Count is fetched once; only its text is parsed again on every pass through the loop.
                for (int i = 0; i < int.Parse(queryCount.ToString()); i++)
                {
                    // Items are fetched one at a time by a zero-based index into AllQueries.
                    queryDef = accOper.GetPorperty(queryDefs, "Item", new object[] { i });
                    // The actual name is trimmed and upper-cased, while the expected name is only
                    // upper-cased. The match therefore ignores case but not spaces in the
                    // expectation: an actual "Q1 " matches an expected "q1", but an expected "q1 "
                    // never matches.
                    if (accOper.GetPorperty(queryDef, "Name").ToString().Trim().ToUpper() == com.MoreLst[0].ToString().ToUpper())
                    {
                        Loger.LogNote("[CheckQueryName]查询名称设置正确");
                        // Returning from inside the loop still runs the finally block, so Access
                        // is quit on the success path as well.
                        return com.QValue;
                    }
                }
                // Reached when no query name matched, including when AllQueries is empty. The
                // record's ErrInfo text is logged as the reason.
                Loger.LogNote("[CheckQueryName]" + com.ErrInfo + "！");
                return 0;
            }
            catch (Exception exp)
            {
                // An open or read failure is logged with the exception message and scores 0
                // instead of propagating to the caller.
                Loger.LogNote("[CheckQueryName]打开数据库错误：" + exp.Message);
                return 0;
            }
            finally
            {
                // The references into Access are dropped before Quit and GC.Collect, so the forced
                // collection can reclaim the wrappers that still point into the Access instance.
                currDb = null;
                queryDefs = null;
                queryCount = null;
                queryDef = null;
                if (accOper != null)
                {
                    accOper.Quit();
                }
                accOper = null;
                GC.Collect();
            }
        }
        /// <summary>
        /// 检测数据查询的类型是否正确
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public int CheckQueryType(WyAccessCom com)
        {
            // Exactly two extra items are required: the query name and the type code. Any other
            // count scores 0 before the file is touched.
            if (com.MoreLst == null || com.MoreLst.Count != 2)
            {
                Loger.LogNote(string.Format("[CheckQueryType]{0}约定项数不符合要求,该约定应该包只含6项！", com.ConventionName));
                return 0;
            }
            // isNumber only screens out text that is not an integer or is negative. "0" and values
            // above 8 pass this test and reach the switch, which leaves the keyword empty for
            // them.
            if (isNumber(com.MoreLst[1].ToString()) < 0)
            {
                Loger.LogNote(string.Format("[CheckQueryType]{0}约定第6项书写有误！该项内容必须为大于0的数值！", com.ConventionName));
                return 0;
            }
            Loger.LogNote(string.Format("[CheckQueryType]已经执行完约定的检测工作"));
            string path = Path.Combine(com.TestPath, com.DbName);
            Loger.LogNote("[CheckQueryType]要打开的数据库路径为： " + path);
            try
            {
                // The helper connection must be open before GetSchema is called on help.conn. The
                // finally block closes it again.
                help.openConnection(path);
                // The restriction array for the OLE DB "Views" schema is positional (catalog,
                // schema, table name), so only the third slot is set, to the expected query name.
                // The loop below still compares names itself, lower-cased and trimmed.
                string[] restrictions = { null, null, com.MoreLst[0].ToString() };
                Loger.LogNote("[CheckQueryType]开始获取视图信息");
                DataTable viewTable = help.conn.GetSchema("Views", restrictions);
                // An empty keyword means no keyword is required. String.Contains with an empty
                // string returns true, so in the views loop any view with the right name passes
                // for codes 1, 8 and unlisted codes. For example, code "1" for a view q1 whose SQL
                // is "select * from t" passes on the name alone.
                string queryTextType = "";
                DataTable otherTable;
                string indexValue = com.MoreLst[1].ToString();
                // Maps the code to a lower-case keyword that is searched for in the lower-cased
                // SQL. For example, "6" gives "update" and "2" gives "transform", and codes 3 and
                // 4 share one keyword.
                switch (indexValue)
                {
                    case "2":
                        //交叉表
                        queryTextType = "transform";
                        break;
                    case "3":
                    case "4":
                        queryTextType = "insert into";
                        //追加
                        break;
                    case "5":
                        //生成表
                        queryTextType = "into";
                        break;
                    case "6":
                        //更新
                        queryTextType = "update";
                        break;
                    case "7":
                        //删除
                        queryTextType = "delete";
                        break;
                    case "1":
                        //选择
                        break;
                    case "8":
                        //联合查询
                        break;

                }
                // Views are searched first. A name match with the keyword present returns QValue
                // at once, and the procedure schema is not read.
                for (int i = 0; i < viewTable.Rows.Count; i++)
                {
                    if (viewTable.Rows[i]["table_name"].ToString().ToLower().Trim() == com.MoreLst[0].ToString().Trim().ToLower()
                        && viewTable.Rows[i]["view_definition"].ToString().ToLower().Contains(queryTextType)
                        )
                    {
                        Loger.LogNote("[CheckQueryType]查询类型设置正确");
                        return com.QValue;
                    }
                }

                //检测存储过程中查询的类型
                restrictions = new string[] { null, null, com.MoreLst[0].ToString(), null };
                Loger.LogNote("[CheckQueryType]开始获取存储过程信息");
                // The "Procedures" schema takes four positional restrictions, with the name in the
                // third slot. It is only queried when the views pass found no hit, so it covers
                // queries that the provider lists as procedures.
                otherTable = help.conn.GetSchema("Procedures", restrictions);
                for (int i = 0; i < otherTable.Rows.Count; i++)
                {
                    if (otherTable.Rows[i]["Procedure_name"].ToString().ToLower().Trim() == com.MoreLst[0].ToString().Trim().ToLower())
                    {
                        // A keyword must appear in the SQL; an empty keyword (select or union)
                        // passes only when procedure_type is "3", so a stored action query fails.
                        if ((queryTextType != "" && otherTable.Rows[i]["Procedure_definition"].ToString().ToLower().Contains(queryTextType)) || (queryTextType == "" && otherTable.Rows[i]["procedure_type"].ToString() == "3"))
                        {
                            Loger.LogNote("[CheckQueryType]查询类型设置正确");
                            return com.QValue;
                        }
                    }
                }
                // Reached when neither schema had a matching row, including when the name exists
                // but the keyword is absent from its SQL.
                Loger.LogNote("[CheckQueryType]" + com.ErrInfo + "！");
                return 0;
            }
            catch (Exception exp)
            {
                Loger.LogNote("[CheckQueryType]打开数据库错误：" + exp.Message);
                return 0;
            }
            finally
            {
                // The connection is closed only if it is open, and then help is cleared. The field
                // is therefore null for any later call on this instance.
                if (help.conn.State == ConnectionState.Open)
                {
                    help.conn.Close();
                }
                help = null;
                System.GC.Collect();
            }

        }
        /// <summary>
        /// 检测设计视图中查询结果列名的合法性
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public int CheckQueryDefAcc(WyAccessCom com)
        {
            if (com.RowLst == null || com.RowLst.Count < 0)
            {
                Loger.LogNote("[CheckQueryResult]约定的行数不符合要求,该约定必须大于1行！");
                return 0;
            }
            string path = Path.Combine(com.TestPath, com.DbName);
            DataTable queryTable = null;
            Loger.LogNote("[CheckQueryDefAcc]要打开的数据库路径为： " + path);
            try
            {
                // The connection is opened in the outer try. An error here skips both the helper
                // path and the Access path, and the outer catch scores it 0.
                help.openConnection(path);
                try
                {
                    // A failure of this query, or of anything else in the inner try, goes to the
                    // Access fallback in the inner catch instead of being scored 0 directly. A
                    // mismatch found on this path returns 0 without trying the fallback.
                    queryTable = help.dataTable("select * from " + com.TableName, path);
                    // The counts must be equal in both modes, so unordered mode still rejects
                    // extra or missing columns. For example, RowLst [id, name] against the columns
                    // [id, name, age] fails here.
                    if (com.RowLst.Count != queryTable.Columns.Count)
                    {
                        Loger.LogNote("[CheckQueryDefAcc]数据库" + com.DbName + "的表" + com.TableName + "的列数与约束列数不匹配");
                        return 0;
                    }
                    // Ordered mode compares position by position, ignoring case and surrounding
                    // spaces. For example, RowLst [id, name] against the columns [name, id] fails
                    // at the first column, while the unordered branch below accepts it.
                    if (com.MoreLst != null && com.MoreLst.Count > 0 && com.MoreLst[0].ToString().Trim() == "1")
                    {
                        for (int i = 0; i < queryTable.Columns.Count; i++)
                        {
                            if (com.RowLst[i].ToString().Trim().ToLower() != queryTable.Columns[i].ColumnName.Trim().ToLower())
                            {
                                Loger.LogNote("[CheckQueryDefAcc]数据库" + com.DbName + "的表" + com.TableName + "的第" + (i + 1) + "列名【" + queryTable.Columns[i].ColumnName + "】与约束列名【" + com.RowLst[i].ToString() + "】不匹配");
                                return 0;
                            }
                        }
                    }
                    else
                    {
                        // Unordered mode only checks that each actual column appears somewhere in
                        // RowLst. Because the counts are already equal, any permutation of the
                        // expected names passes.
                        for (int i = 0; i < queryTable.Columns.Count; i++)
                        {
                            bool colFound = false;
                            for (int j = 0; j < com.RowLst.Count; j++)
                            {
                                if (com.RowLst[j].ToString().Trim().ToLower() == queryTable.Columns[i].ColumnName.Trim().ToLower())
                                {
                                    colFound = true;
                                    break;
                                }
                            }
                            if (!colFound)
                            {
                                Loger.LogNote("[CheckQueryDefAcc]数据库" + com.DbName + "的表" + com.TableName + "的列名与约束中的列名不匹配！");
                                return 0;
                            }
                        }
                    }

                    Loger.LogNote("[CheckQueryDefAcc]检测查询表字段正确");
                    return com.QValue;
                }
                catch
                {
                    // Fallback through Access. zFind records whether the last comparison matched,
                    // and the result is read after the jump label. Unlike the helper path, field
                    // names here are compared case-sensitively and without trimming.
                    bool zFind = false;
                    AccessOperate accOper = null;
                    object currDb = null;
                    object queryFields = null;
                    object queryField = null;
                    object queryDefs = null;
                    object queryDef = null;

                    try
                    {

                        accOper = new AccessOperate(path);
                        // The database object returned by CurrentDb is closed in this block's
                        // finally before Access is quit.
                        currDb = accOper.CallMethod(accOper.AccApp, "CurrentDb", null);
                        queryDefs = accOper.GetPorperty(currDb, "QueryDefs");
                        string queryDefsCount = accOper.GetPorperty(queryDefs, "Count").ToString();
                        // The QueryDefs count is read once as text and parsed again on each pass.
                        // Each item is then fetched by index from currDb.QueryDefs.
                        for (int queryDefsIndex = 0; queryDefsIndex < int.Parse(queryDefsCount); queryDefsIndex++)
                        {
                            //遍历判断查询的名称
                            queryDef = accOper.GetPorperty(currDb, "QueryDefs", new object[] { queryDefsIndex });
                            // Both names are upper-cased but not trimmed here, unlike most name
                            // tests in this class.
                            if (accOper.GetPorperty(queryDef, "Name").ToString().ToUpper() == com.TableName.ToUpper())  //找到了要检测的查询！
                            {
                                queryFields = accOper.GetPorperty(queryDef, "Fields");
                                string queryFieldCount = accOper.GetPorperty(queryFields, "Count").ToString();
                                // Ordered mode: the field count, as text, must equal RowLst.Count,
                                // and then names are compared pairwise by index. For example,
                                // RowLst [a, b] against the fields a, b leaves zFind true. Against
                                // the fields b, a, the first pair sets zFind false and jumps out.
                                if (com.MoreLst != null && com.MoreLst.Count > 0 && com.MoreLst[0].ToString().Trim() == "1")
                                {
                                    int index = com.RowLst.Count;
                                    if (index.ToString() != queryFieldCount) //增加了对查询字段个数判断！
                                    {
                                        zFind = false;
                                        break;
                                    }
                                    index = 0;
                                    // index advances with the foreach, so field k is compared with
                                    // RowLst[k]. The goto leaves both loops at the first mismatch.
                                    foreach (string str in com.RowLst)
                                    {
                                        queryField = accOper.GetPorperty(queryDef, "Fields", new object[] { index });
                                        string queryFieldName = accOper.GetPorperty(queryField, "Name").ToString();  //继续查询列
                                        if (str == queryFieldName)
                                        {
                                            zFind = true;
                                        }
                                        else
                                        {
                                            zFind = false;
                                            goto jump;
                                        }
                                        index++;
                                    }
                                    // Once the named query has been handled, break ends the search
                                    // over QueryDefs, so later queries cannot change zFind.
                                    break;
                                }
                                else
                                {
                                    // This unordered mode runs in the opposite direction from the
                                    // helper path: each expected name must be found among the
                                    // query's fields, and extra fields are not checked. For
                                    // example, RowLst [a] against the fields a, b passes here.
                                    foreach (string str in com.RowLst)
                                    {
                                        for (int queryFieldsIndex = 0; queryFieldsIndex < int.Parse(queryFieldCount); queryFieldsIndex++)
                                        {
                                            //遍历判断查询的字段
                                            queryField = accOper.GetPorperty(queryDef, "Fields", new object[] { queryFieldsIndex });
                                            string queryFieldName = accOper.GetPorperty(queryField, "Name").ToString();  //继续查询列
                                            if (str == queryFieldName)  //找到约束中的字段
                                            {
                                                zFind = true;
                                                break;
                                            }
                                            else
                                            {
                                                zFind = false;
                                            }
                                        }
                                        if (!zFind)
                                        {
                                            goto jump;
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    // zFind is true only if the last comparison matched. It stays false when no
                    // query had the name or when RowLst was empty. Both of those cases log the
                    // mismatch message and score 0.
                    jump:
                        if (zFind)
                        {
                            Loger.LogNote("[CheckQueryDefAcc]数据库" + com.DbName + "的表" + com.TableName + "的列名检测正确！");
                            return com.QValue;
                        }
                        Loger.LogNote("[CheckQueryDefAcc]数据库" + com.DbName + "的表" + com.TableName + "的列名与约束中的列名不匹配！");
                        return 0;
                    }
                    catch (Exception exp)
                    {
                        Loger.LogNote("[CheckQueryDefAcc]错误" + exp.Message);
                        return 0;
                    }
                    finally
                    {
                        queryDef = null;
                        queryDefs = null;
                        queryField = null;
                        queryFields = null;
                        // The DAO database is closed before the Access instance is quit. currDb
                        // can only be non-null after accOper was created, so accOper is usable at
                        // this point.
                        if (currDb != null)
                        {
                            accOper.CallMethod(currDb, "Close", null);
                        }
                        currDb = null;
                        if (accOper != null)
                        {
                            accOper.Quit();
                        }
                        accOper = null;
                    }
                }
            }
            catch (Exception exp)
            {
                Loger.LogNote("[CheckQueryDefAcc]错误：" + exp.Message);
                return 0;
            }
            finally
            {
                // This outer finally runs after the inner one, so on the fallback path Access is
                // already quit when the helper connection is closed and the field cleared.
                if (help.conn.State == ConnectionState.Open)
                {
                    help.conn.Close();
                }
                help = null;
                System.GC.Collect();
            }
        }
        /// <summary>
        /// 检测数据查询得到的输出结果是否正确，列名和查询输出的数据内容，这里查询输出的数据内容在检测时候写为*表示为任意
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public int CheckQueryResult(WyAccessCom com)
        {
            if (com.MoreLst == null || com.MoreLst.Count != 1)
            {
                Loger.LogNote("[CheckQueryResult]约定第一行项数不符合要求,该行必须有5项组成！");
                return 0;
            }
            // At least the header line is needed. With only the header present, the query must
            // return zero rows.
            if (com.RowLst == null || com.RowLst.Count < 1)
            {
                Loger.LogNote("[CheckQueryResult]约定的行数不符合要求,该约定必须大于1行！");
                return 0;
            }
            try
            {
                string path = Path.Combine(com.TestPath, com.DbName);
                help.openConnection(path);
                string[] restrictions = { null, null, com.MoreLst[0].ToString() };
                Loger.LogNote("[CheckQueryResult]开始获取视图信息");
                DataTable viewTable = help.conn.GetSchema("Views", restrictions);
                // The procedures lookup replaces restrictions with a four-element array. The next
                // step uses that array's length to tell which schema the rows came from.
                if (viewTable.Rows.Count < 1)
                {
                    restrictions = new string[] { null, null, com.MoreLst[0].ToString(), null };
                    Loger.LogNote("[CheckQueryRule]开始获取存储过程信息");
                    viewTable = help.conn.GetSchema("Procedures", restrictions);
                }
                string viewDef = "";
                // Only Rows[0] is read, so the first row returned for the name is used. If neither
                // schema returned a row, Rows[0] throws and the catch scores 0. Only the view text
                // is lower-cased here; procedure text keeps its case.
                if (restrictions.Length == 3)
                {
                    viewDef = viewTable.Rows[0]["view_definition"].ToString().ToLower();
                }
                else if (restrictions.Length == 4)
                {
                    viewDef = viewTable.Rows[0]["Procedure_definition"].ToString();
                }
                // Access wildcards are converted to OLE DB ones so the stored SQL can run through
                // help.dataTable. A * at either end of a quoted pattern becomes %, each quote kept
                // as it is, and every ? becomes _.
                viewDef = viewDef.Replace("?", "_").Replace("'*", "'%").Replace("*'", "%'").Replace("\"*", "\"%").Replace("*\"", "%\"");
                Loger.LogNote("[CheckQueryResult]数据库" + viewDef);
                // Executes the converted SQL against the same file. The result must have as many
                // columns as the header and exactly one row per expected data line.
                DataTable dbTable = help.dataTable(viewDef, path);
                string[] correctRow = com.RowLst[0].ToString().Split(new char[] { '|' });
                if (dbTable.Columns.Count != correctRow.Length)
                {
                    Loger.LogNote("[CheckQueryResult]数据库" + com.DbName + "中表" + dbTable.TableName + "列数不符合要求！");
                    return 0;
                }
                // For example, a header plus three data lines gives RowLst.Count 4, so the query
                // must return exactly 3 rows.
                if (dbTable.Rows.Count != com.RowLst.Count - 1)
                {
                    Loger.LogNote("[CheckQueryResult]数据库" + com.DbName + "中表" + dbTable.TableName + "行数据内容不符合要求！" + dbTable.Rows.Count.ToString() + ":" + (com.RowLst.Count - 1).ToString());
                    return 0;
                }
                // Columns are matched by name, so their order may differ from the header. For
                // example, with header "b|a" and actual columns a, b, column 0 (a) maps to header
                // position 1. Each data line's second cell is then compared with that column.
                for (int i = 0; i < dbTable.Columns.Count; i++)
                {
                    int expectedIndex = -1;
                    for (int j = 0; j < correctRow.Length; j++)
                    {
                        if (dbTable.Columns[i].ColumnName.ToLower().Trim() == correctRow[j].Trim().ToLower())
                        {
                            expectedIndex = j;
                            break;
                        }
                    }
                    if (expectedIndex == -1)
                    {
                        Loger.LogNote("[CheckQueryResult]数据库" + com.DbName + "中表" + dbTable.TableName + "中不存在列名" + dbTable.Columns[i].ColumnName + "！");
                        return 0;
                    }
                    for (int j = 0; j < dbTable.Rows.Count; j++)
                    {
                        bool isRight = false;
                        // Rows are compared in order, with actual row j checked against RowLst[j +
                        // 1], trimmed and lower-cased. A data line with fewer cells than
                        // expectedIndex needs throws, and the outer catch scores 0.
                        string correct = com.RowLst[j + 1].ToString().Split(new char[] { '|' })[expectedIndex].Trim().ToLower();
                        if (dbTable.Rows[j][i].ToString().Trim().ToLower() == correct || correct == "*")
                        {
                            isRight = true;
                        }
                        else  //这里为了适应日期的比较
                        {
                            try
                            {
                                // Fallback when the texts differ: if both values parse as dates,
                                // they are reduced to yyyy-MM-dd. Values on the same calendar day
                                // then match whatever their time of day or written form. If either
                                // value fails to parse, the empty catch leaves isRight false and
                                // the cell fails.
                                correct = DateTime.Parse(correct).ToString("yyyy-MM-dd");
                                string dif = DateTime.Parse(dbTable.Rows[j][i].ToString().Trim()).ToString("yyyy-MM-dd");
                                if (correct == dif)
                                {
                                    isRight = true;
                                }
                            }
                            catch { }
                        }
                        if (!isRight)
                        {
                            Loger.LogNote("[CheckQueryResult]数据库" + com.DbName + "中表" + dbTable.TableName + "中第" + (j + 1) + "行第" + (i + 1) + "列内容设置错误！");
                            return 0;
                        }
                    }
                }
                Loger.LogNote("[CheckQueryResult]检测查询执行的结果正确！");
                return com.QValue;
            }
            catch (Exception exp)
            {
                Loger.LogNote("[CheckQueryResult]错误" + exp.Message);
                return 0;
            }
            finally
            {
                // The connection is closed and help cleared whether the check passed, failed or
                // threw.
                if (help.conn.State == ConnectionState.Open)
                {
                    help.conn.Close();
                }
                help = null;
                System.GC.Collect();
            }
        }
        /// <summary>
        /// 检测查询设计的参数及个数是否正确
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public int CheckQueryPar(WyAccessCom com)
        {
            if (com.MoreLst == null || com.MoreLst.Count != 3)
            {
                Loger.LogNote("[CheckQueryPar]约定第一行项数不符合要求,该行必须有7项组成！");
                return 0;
            }
            // Unlike CheckQueryType, this test also rejects "0", because the result must be
            // strictly positive.
            if (isNumber(com.MoreLst[1].ToString()) <= 0)
            {
                Loger.LogNote("[CheckQueryPar]约定第6项书写有误,该项必须是大于0的数值！");
                return 0;
            }
            string path = Path.Combine(com.TestPath, com.DbName);
            Loger.LogNote("[CheckQueryPar]数据库路径" + path + "！");
            try
            {
                string[] viewRestrictions;
                help.openConnection(path);
                string[] restrictions = { null, null, com.MoreLst[0].ToString(), null };
                Loger.LogNote("[CheckQueryPar]开始获取存储过程信息");
                DataTable otherTable = help.conn.GetSchema("Procedures", restrictions);
                // For example, "[p1] text#[p2] date" splits into "[p1] text" and "[p2] date".
                // Their brackets are removed before searching, to match the bracket-free
                // definition.
                string[] parTable = com.MoreLst[2].ToString().Split(new char[] { '#' });
                foreach (DataRow row in otherTable.Rows)
                {
                    if (com.MoreLst[0].ToString().Trim().ToLower() == row["Procedure_name"].ToString().ToLower())
                    {

                        // Square brackets are removed from both sides and both are lower-cased, so
                        // "[P1]" in the SQL matches "p1" in the expectation.
                        string def = row["Procedure_definition"].ToString();
                        def = def.Replace("[", "");
                        def = def.Replace("]", "").ToLower();
                        int parCon = 0;
                        for (int index = 0; index < parTable.Length; index++)
                        {
                            string tableStr = parTable[index].Replace("[", "").Replace("]", "").ToLower();
                            if (!def.Contains(tableStr))
                            {
                                Loger.LogNote("[CheckQueryPar]" + com.ErrInfo + "！");
                                return 0;
                            }
                            else
                            {
                                parCon++;
                            }
                        }
                        // Any missing fragment returns early, so reaching this test means each
                        // fragment was found. An empty MoreLst[2] still yields one empty fragment,
                        // which Contains accepts.
                        if (parCon == parTable.Length)
                        {
                            Loger.LogNote("[CheckQueryPar]检测查询的参数正确！");
                            return com.QValue;
                        }
                    }
                }
                // The views pass also removes brackets but lower-cases neither side, so fragments
                // must match the view SQL's case exactly. Its name test lower-cases the row name
                // without trimming it, as the procedure pass does.
                viewRestrictions = new string[] { null, null, com.MoreLst[0].ToString() };
                Loger.LogNote("[CheckQueryPar]开始获取视图信息");
                DataTable viewTable = help.conn.GetSchema("Views", viewRestrictions);
                foreach (DataRow row in viewTable.Rows)
                {
                    if (com.MoreLst[0].ToString().Trim().ToLower() == row["table_name"].ToString().ToLower())
                    {

                        string def = row["view_definition"].ToString();
                        def = def.Replace("[", "");
                        def = def.Replace("]", "");
                        int parCon = 0;
                        for (int index = 0; index < parTable.Length; index++)
                        {
                            string tableStr = parTable[index].Replace("[", "").Replace("]", "");
                            if (!def.Contains(tableStr))
                            {
                                Loger.LogNote("[CheckQueryPar]" + com.ErrInfo + "！");
                                return 0;
                            }
                            else
                            {
                                parCon++;
                            }
                        }
                        if (parCon == parTable.Length)
                        {
                            Loger.LogNote("[CheckQueryPar]检测查询的参数正确！");
                            return com.QValue;
                        }
                    }
                }

                // Reached when no procedure or view had the expected name.
                Loger.LogNote("[CheckQueryPar]" + com.ErrInfo + "！");
                return 0;
            }
            catch (Exception exp)
            {
                Loger.LogNote("[CheckQueryPar]错误：" + exp.Message);
                return 0;
            }
            finally
            {
                if (help.conn.State == ConnectionState.Open)
                {
                    help.conn.Close();
                }
                help = null;
                System.GC.Collect();
            }
        }
        /// <summary>
        /// 检测查询设计的约束是否正确
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public int CheckQueryRule(WyAccessCom com)
        {
            if (com.MoreLst == null || com.MoreLst.Count != 1)
            {
                Loger.LogNote("[CheckQueryRule]约定第一行项数不符合要求,该行必须有5项组成！");
                return 0;
            }
            if (com.RowLst == null || com.RowLst.Count < 1)
            {
                Loger.LogNote("[CheckQueryRule]约定的行数不符合要求,该约定必须大于1行！");
                return 0;
            }
            string path = Path.Combine(com.TestPath, com.DbName);
            Loger.LogNote("[CheckQueryRule]数据库路径" + path + "！");
            try
            {
                help.openConnection(path);
                string[] restrictions = { null, null, com.MoreLst[0].ToString() };
                Loger.LogNote("[CheckQueryRule]开始获取视图信息");
                DataTable viewTable = help.conn.GetSchema("Views", restrictions);

                // For example, "[price]>10;(qty<5)" gives the alternatives "[price]>10" and
                // "(qty<5)", which become "price>10" and "qty<5" after stripping.
                string[] rule = com.RowLst[0].ToString().Trim().Split(new char[] { ';' });
                foreach (DataRow row in viewTable.Rows)
                {
                    string def = row["view_definition"].ToString();
                    // Removing the grouping lets SQL such as "where (((t.[price])>10))" be matched
                    // by the expectation "t.price>10".
                    def = def.ToLower().Replace("(", "").Replace(")", "").Replace("[", "").Replace("]", "").Trim();  //去掉()和[]
                    if (com.MoreLst[0].ToString().Trim().ToLower() == row["table_name"].ToString().ToLower()) //搜索准则
                    {
                        for (int index = 0; index < rule.Length; index++)
                        {
                            string tableRule = rule[index].ToLower().Replace("(", "").Replace(")", "").Replace("[", "").Replace("]", "").Trim();
                            // Alternatives are tried in their written order, and the first one
                            // found returns QValue.
                            if (def.Contains(tableRule))
                            {
                                Loger.LogNote("[CheckQueryRule]检测查询的准则正确！");
                                return com.QValue;
                            }
                        }
                    }
                }
                // Reached only when no view matched an alternative. The procedures are then
                // searched with the same normalisation.
                restrictions = new string[] { null, null, com.MoreLst[0].ToString(), null };
                Loger.LogNote("[CheckQueryRule]开始获取存储过程信息");
                DataTable otherTable = help.conn.GetSchema("Procedures", restrictions);
                foreach (DataRow row in otherTable.Rows)
                {
                    string def = row["Procedure_definition"].ToString();
                    def = def.ToLower().Replace("(", "").Replace(")", "").Replace("[", "").Replace("]", "").Trim();  //去掉()和[]
                    if (com.MoreLst[0].ToString().Trim().ToLower() == row["Procedure_name"].ToString().ToLower()) //搜索准则
                    {
                        for (int index = 0; index < rule.Length; index++)
                        {
                            //处理约束，去掉“(”“)”“[”“]”，转化为小写判断
                            string procRule = rule[index].ToLower().Replace("(", "").Replace(")", "").Replace("[", "").Replace("]", "").Trim();
                            if (def.Contains(procRule))
                            {
                                Loger.LogNote("[CheckQueryRule]检测查询的准则正确！");
                                return com.QValue;
                            }
                        }
                    }
                }
                // Reached when neither schema had a row with the name that contained an
                // alternative.
                Loger.LogNote("[CheckQueryRule]" + com.ErrInfo + "！");
                return 0;
            }
            catch (Exception exp)
            {
                Loger.LogNote("[CheckQueryRule]错误：" + exp.Message);
                return 0;
            }
            finally
            {
                if (help.conn.State == ConnectionState.Open)
                {
                    help.conn.Close();
                }
                help = null;
                System.GC.Collect();
            }
        }
        /// <summary>
        /// 检测文件的存在性及文件夹里的内容是否正确
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public int CheckExistFile(WyAccessCom com)
        {
            string path = Path.Combine(com.TestPath, com.DbName);
            if (!File.Exists(path))
            {
                Loger.LogNote("[CheckExistFile]不存在文件" + path + "！");
                return 0;
            }
            try
            {
                // Text is decoded with Encoding.Default, so how non-ASCII content reads depends on
                // the machine's default encoding.
                StreamReader sr = new StreamReader(path, System.Text.Encoding.Default);

                // The content is trimmed and lower-cased once. Each expected entry is trimmed and
                // lower-cased before its Contains test, and the first entry not found scores 0.
                string stText = sr.ReadToEnd().Trim().ToLower();
                sr.Close();
                for (int index = 0; index < com.RowLst.Count; index++)
                {
                    if (!stText.Contains(com.RowLst[index].ToString().Trim().ToLower()))
                    {
                        Loger.LogNote("[CheckExistFile]" + com.ErrInfo + "！");
                        return 0;
                    }
                }
                Loger.LogNote("[CheckExistFile]判断文件内容正确！");
                return com.QValue;
            }
            catch (Exception exp)
            {
                Loger.LogNote("[CheckExistFile]" + exp.Message + "！");
                return 0;
            }
            finally
            {
                GC.Collect();
            }
        }	//检测报表名称是否正确
        /// <summary>
        /// Passes when a report with the expected name exists. It walks the AllReports collection
        /// of accOper.AccDBs by index and trims both names before the case-insensitive compare.
        /// </summary>
        public int CheckReportName(WyAccessCom com)
        {
            if (com.MoreLst == null || com.MoreLst.Count != 1)
            {
                Loger.LogNote("[CheckReportName]约定第一行项数不符合要求,该行必须有5项组成！");
                return 0;
            }
            string path = Path.Combine(com.TestPath, com.DbName);
            Loger.LogNote("[CheckReportName]数据库路径" + path + "！");
            AccessOperate accOper = null;
            object reportDefs = null;
            object countObj = null;
            object reportDef = null;
            try
            {
                accOper = new AccessOperate(path);
                reportDefs = accOper.GetPorperty(accOper.AccDBs, "AllReports");
                countObj = accOper.GetPorperty(reportDefs, "Count");
                for (int i = 0; i < int.Parse(countObj.ToString()); i++)
                {
                    reportDef = accOper.GetPorperty(reportDefs, "Item", new object[] { i });
                    if (accOper.GetPorperty(reportDef, "Name").ToString().Trim().ToUpper() == com.MoreLst[0].ToString().Trim().ToUpper())
                    {
                        Loger.LogNote("[CheckReportName]检测报表的名称正确！");
                        return com.QValue;
                    }
                }
                Loger.LogNote("[CheckReportName]" + com.ErrInfo + "！");
                return 0;
            }
            catch (Exception exp)
            {
                Loger.LogNote("[CheckReportName]错误" + exp.Message + "！");
                return 0;
            }
            finally
            {
                reportDefs = null;
                countObj = null;
                reportDef = null;
                if (accOper != null)
                {
                    accOper.Quit();
                }
                accOper = null;
                GC.Collect();
            }
        }
        //检测报表的类型是否正确
        public int CheckReportType(WyAccessCom com)
        {
            AccessOperate accOper = null;
            object reportDefs = null;
            object countObj = null;
            object reportDef = null;
            object docmdObj = null;
            object reportsObj = null;
            object sectionObj = null;
            object ctlsObj = null;
            object ctlCount = null;
            object ctlObj = null;
            object ctlTypeObj = null;
            try
            {
                // The count test sits inside the try, so the finally block still runs, but accOper
                // is null and Quit is skipped.
                if (com.MoreLst == null || com.MoreLst.Count != 2)
                {
                    Loger.LogNote("[CheckReportType]约定第一行项数不符合要求,该行必须有6项组成！");
                    return 0;
                }
                accOper = new AccessOperate(Path.Combine(com.TestPath, com.DbName));
                reportDefs = accOper.GetPorperty(accOper.AccDBs, "AllReports");
                countObj = accOper.GetPorperty(reportDefs, "Count");
                for (int i = 0; i < int.Parse(countObj.ToString()); i++)
                {
                    reportDef = accOper.GetPorperty(reportDefs, "Item", new object[] { i });
                    string reportName = accOper.GetPorperty(reportDef, "Name").ToString().Trim().ToUpper();
                    if (reportName == com.MoreLst[0].ToString().Trim().ToUpper())
                    {
                        docmdObj = accOper.GetPorperty(accOper.AccApp, "DoCmd");
                        // The matched report is opened through DoCmd.OpenReport with its
                        // upper-cased name and 1 as the second argument. The first entry of the
                        // open Reports collection is then used as that report.
                        accOper.CallMethod(docmdObj, "OpenReport", new object[] { reportName, 1 });
                        reportsObj = accOper.GetPorperty(accOper.AccApp, "Reports", new object[] { 0 });
                        sectionObj = accOper.GetPorperty(reportsObj, "Section", new object[] { 0 });
                        ctlsObj = accOper.GetPorperty(sectionObj, "Controls");
                        ctlCount = accOper.GetPorperty(ctlsObj, "Count");
                        bool result = false;
                        bool kindAllowed = true;
                        // The section 0 scan stops at the first control of type 101, which either
                        // confirms code "3" or rules out code "1". For code "2" the loop runs to
                        // the end without changing anything.
                        for (int j = 0; j < int.Parse(ctlCount.ToString()); j++)
                        {
                            ctlObj = accOper.GetPorperty(ctlsObj, "Item", new object[] { j });
                            ctlTypeObj = accOper.GetPorperty(ctlObj, "ControlType");
                            if (int.Parse(ctlTypeObj.ToString()) == 101 && com.MoreLst[1].ToString().Trim() == "3")
                            {
                                Loger.LogNote("[CheckReportType]检测报表的类型正确！");
                                result = true;
                                break;
                            }
                            else if (int.Parse(ctlTypeObj.ToString()) == 101 && com.MoreLst[1].ToString().Trim() == "1")
                            {
                                Loger.LogNote("[CheckReportType]" + com.ErrInfo + "！");
                                kindAllowed = false;
                                break;
                            }
                        }
                        if (result)
                        {
                            return com.QValue;
                        }
                        if (!kindAllowed)
                        {
                            return 0;
                        }
                        // Reached when section 0 did not decide the result. For code "3" this scan
                        // cannot set result, so that code ends at the 0 returned below.
                        sectionObj = accOper.GetPorperty(reportsObj, "Section", new object[] { 3 });
                        ctlsObj = accOper.GetPorperty(sectionObj, "Controls");
                        ctlCount = accOper.GetPorperty(ctlsObj, "Count");
                        for (int j = 0; j < int.Parse(ctlCount.ToString()); j++)
                        {
                            ctlObj = accOper.GetPorperty(ctlsObj, "Item", new object[] { j });
                            ctlTypeObj = accOper.GetPorperty(ctlObj, "ControlType");
                            if (int.Parse(ctlTypeObj.ToString()) == 100 && com.MoreLst[1].ToString().Trim() == "2")
                            {
                                Loger.LogNote("[CheckReportType]检测报表的类型正确！");
                                result = true;
                                break;
                            }
                            else if (int.Parse(ctlTypeObj.ToString()) == 100 && com.MoreLst[1].ToString().Trim() == "1")
                            {
                                Loger.LogNote("[CheckReportType]" + com.ErrInfo + "！");
                                kindAllowed = false;
                                break;

                            }
                        }
                        if (result)
                        {
                            return com.QValue;
                        }
                        if (!result)
                        {
                            if (com.MoreLst[1].ToString().Trim() == "2" || com.MoreLst[1].ToString().Trim() == "3")
                            {
                                return 0;
                            }

                        }
                        if (!kindAllowed)
                        {
                            return 0;

                        }

                        // Only code "1" and codes outside 1 to 3 get here. For example, code "1"
                        // for a report whose sections 0 and 3 hold neither control type scores
                        // QValue.
                        return com.QValue;  //说明不含有绑定控件....这时候所有的类型都ok了
                    }

                }
                // Reached when no report in AllReports had the expected name.
                Loger.LogNote("[CheckReportType]" + com.ErrInfo + "！");
                return 0;
            }
            catch (Exception exp)
            {
                Loger.LogNote("[CheckReportType]错误" + exp.Message + "！");
                return 0;
            }
            finally
            {
                reportDefs = null;
                countObj = null;
                reportDef = null;
                docmdObj = null;
                reportsObj = null;
                sectionObj = null;
                ctlsObj = null;
                ctlCount = null;
                ctlObj = null;
                ctlTypeObj = null;
                if (accOper != null)
                {
                    accOper.Quit();
                }
                accOper = null;
                GC.Collect();
            }
        }
        //检测窗体的按钮
        public int CheckFormButton(WyAccessCom com)
        {
            AccessOperate accOper = null;
            object formDefs = null;
            object countObj = null;
            object formDef = null;
            object docmdObj = null;
            object formsObj = null;
            try
            {
                if (com.MoreLst == null || com.MoreLst.Count != 2)
                {
                    Loger.LogNote("[CheckFormButton]约定第一行项数不符合要求,该行必须有6项组成！");
                    return 0;
                }
                accOper = new AccessOperate(Path.Combine(com.TestPath, com.DbName));
                formDefs = accOper.GetPorperty(accOper.AccDBs, "AllForms");
                countObj = accOper.GetPorperty(formDefs, "Count");
                for (int i = 0; i < int.Parse(countObj.ToString()); i++)
                {
                    formDef = accOper.GetPorperty(formDefs, "Item", new object[] { i });
                    string formName = accOper.GetPorperty(formDef, "Name").ToString().Trim().ToUpper();
                    if (formName == com.MoreLst[0].ToString().Trim().ToUpper())
                    {
                        docmdObj = accOper.GetPorperty(accOper.AccApp, "DoCmd");
                        // The form is opened through DoCmd.OpenForm with its upper-cased name and
                        // 1 as the second argument. The first entry of the open Forms collection
                        // is then read.
                        accOper.CallMethod(docmdObj, "OpenForm", new object[] { formName, 1 });
                        formsObj = accOper.GetPorperty(accOper.AccApp, "Forms", new object[] { 0 });
                        // The comparison is exact after trimming, so MoreLst[1] must equal the
                        // property's ToString text, including case.
                        if (accOper.GetPorperty(formsObj, "MinMaxButtons").ToString().Trim() == com.MoreLst[1].ToString().Trim())
                        {
                            Loger.LogNote("[CheckFormButton]判断窗体最大化按钮和最小化按钮是否可见正确！");
                            return com.QValue;
                        }
                        Loger.LogNote("[CheckFormButton]错误" + com.ErrInfo + "！");
                        return 0;
                    }
                }
                Loger.LogNote("[CheckFormButton]错误,没有找到要评分的窗体，可能是窗体名称设置有误！");
                return 0;
            }
            catch (Exception exp)
            {
                Loger.LogNote("[CheckFormButton]错误" + exp.Message + "！");
                return 0;
            }
            finally
            {
                formDefs = null;
                countObj = null;
                formDef = null;
                docmdObj = null;
                formsObj = null;
                if (accOper != null)
                {
                    accOper.Quit();
                }
                accOper = null;
                GC.Collect();
            }
        }
        //检测控件的类型是否正确
        public int CheckCtlType(WyAccessCom com)
        {
            AccessOperate accOper = null;
            object formDefs = null;
            object countObj = null;
            object formDef = null;
            object docmdObj = null;
            object formsObj = null;
            object secionObj = null;
            object ctlsObj = null;
            object ctlCount = null;
            object ctlObj = null;

            try
            {
                if (com.MoreLst == null || com.MoreLst.Count != 4)
                {
                    Loger.LogNote("[CheckCtlType]约定第一行项数不符合要求,该行必须有8项组成！");
                    return 0;
                }
                if (com.RowLst == null || com.RowLst.Count < 1)
                {
                    Loger.LogNote("[CheckCtlType]约定的行数不符合要求,该约定必须大于1行！");
                    return 0;
                }

                accOper = new AccessOperate(Path.Combine(com.TestPath, com.DbName));
                // Only "1" and "2" select a collection. The same code later decides whether
                // OpenForm or OpenReport is used.
                if (com.MoreLst[0].ToString().Trim() == "1")
                {
                    formDefs = accOper.GetPorperty(accOper.AccDBs, "AllForms");
                }
                else if (com.MoreLst[0].ToString().Trim() == "2")
                {
                    formDefs = accOper.GetPorperty(accOper.AccDBs, "AllReports");
                }

                countObj = accOper.GetPorperty(formDefs, "Count");
                for (int i = 0; i < int.Parse(countObj.ToString()); i++)
                {
                    formDef = accOper.GetPorperty(formDefs, "Item", new object[] { i });
                    string formName = accOper.GetPorperty(formDef, "Name").ToString().Trim().ToUpper();
                    if (formName == com.MoreLst[1].ToString().Trim().ToUpper())
                    {
                        docmdObj = accOper.GetPorperty(accOper.AccApp, "DoCmd");
                        formsObj = null;
                        if (com.MoreLst[0].ToString().Trim() == "1")
                        {
                            accOper.CallMethod(docmdObj, "OpenForm", new object[] { formName, 1 });
                            formsObj = accOper.GetPorperty(accOper.AccApp, "Forms", new object[] { 0 });
                        }
                        else if (com.MoreLst[0].ToString().Trim() == "2")
                        {
                            accOper.CallMethod(docmdObj, "OpenReport", new object[] { formName, 1 });
                            formsObj = accOper.GetPorperty(accOper.AccApp, "Reports", new object[] { 0 });
                        }

                        // The section index is parsed with Convert.ToInt32, so non-numeric text
                        // throws and the catch scores 0.
                        secionObj = accOper.GetPorperty(formsObj, "Section", new object[] { Convert.ToInt32(com.MoreLst[2].ToString().Trim()) });
                        ctlsObj = accOper.GetPorperty(secionObj, "Controls");
                        ctlCount = accOper.GetPorperty(ctlsObj, "Count");
                        for (int j = 0; j < int.Parse(ctlCount.ToString()); j++)
                        {
                            ctlObj = accOper.GetPorperty(ctlsObj, "Item", new object[] { j });
                            // A control with the right name but a different ControlType does not
                            // end the scan. The method then falls through to the not-found message
                            // and 0.
                            if (accOper.GetPorperty(ctlObj, "Name").ToString().Trim().ToUpper() == com.MoreLst[3].ToString().Trim().ToUpper()
                                && accOper.GetPorperty(ctlObj, "ControlType").ToString().Trim() == com.RowLst[0].ToString().Trim())
                            {
                                Loger.LogNote("[CheckCtlType]检测控件的类型正确！");
                                return com.QValue;
                            }

                        }
                    }
                }
                // The log lines here and in the catch carry the [CheckFormButton] tag, so that tag
                // is the one to search for when tracing this check.
                Loger.LogNote("[CheckFormButton]错误,没有找到要评分的窗体，可能是窗体名称设置有误！");
                return 0;
            }
            catch (Exception exp)
            {
                Loger.LogNote("[CheckFormButton]错误" + exp.Message + "！");
                return 0;
            }
            finally
            {
                formDefs = null;
                countObj = null;
                formDef = null;
                docmdObj = null;
                formsObj = null;
                if (accOper != null)
                {
                    accOper.Quit();
                }
                accOper = null;
                GC.Collect();
            }
        }
        //检测窗体的名称是否正确
        public int CheckFormName(WyAccessCom com)
        {
            if (com.MoreLst == null || com.MoreLst.Count != 1)
            {
                Loger.LogNote("[CheckFormName]约定第一行项数不符合要求,该行必须有5项组成！");
                return 0;
            }
            string path = Path.Combine(com.TestPath, com.DbName);
            Loger.LogNote("[CheckFormName]数据库路径" + path + "！");
            AccessOperate accOper = null;
            object formDefs = null;
            object formDef = null;
            object countObj = null;
            try
            {
                accOper = new AccessOperate(path);
                formDefs = accOper.GetPorperty(accOper.AccDBs, "AllForms");
                countObj = accOper.GetPorperty(formDefs, "Count");
                for (int i = 0; i < int.Parse(countObj.ToString()); i++)
                {
                    formDef = accOper.GetPorperty(formDefs, "Item", new object[] { i });
                    if (accOper.GetPorperty(formDef, "Name").ToString().Trim().ToUpper() == com.MoreLst[0].ToString().Trim().ToUpper())
                    {
                        Loger.LogNote("[CheckReportName]检测窗体的名称正确！");
                        return com.QValue;
                    }
                }
                Loger.LogNote("[CheckReportName]" + com.ErrInfo + "！");
                return 0;
            }
            catch (Exception exp)
            {
                Loger.LogNote("[CheckReportName]错误" + exp.Message + "！");
                return 0;
            }
            finally
            {
                formDefs = null;
                formDef = null;
                countObj = null;
                if (accOper != null)
                {
                    accOper.Quit();
                }
                accOper = null;
                GC.Collect();
            }
        }
        //检测按钮的属性是否正确与除了ControlType控件类型
        public int CheckButton(WyAccessCom com)
        {
            AccessOperate accOper = null;
            object formDefs = null;
            object countObj = null;
            object formDef = null;
            object docmdObj = null;
            object formsObj = null;
            object ctlsObj = null;
            object ctlObj = null;
            object ctlCount = null;
            try
            {
                if (com.MoreLst == null || com.MoreLst.Count != 3)
                {
                    Loger.LogNote("[CheckButton]约定第一行项数不符合要求,该行必须有7项组成！");
                    return 0;
                }
                if (com.RowLst == null || com.RowLst.Count < 1)
                {
                    Loger.LogNote("[CheckButton]约定的行数不符合要求,该约定必须大于1行！");
                    return 0;
                }

                accOper = new AccessOperate(Path.Combine(com.TestPath, com.DbName));
                if (com.MoreLst[0].ToString().Trim() == "1")
                {
                    formDefs = accOper.GetPorperty(accOper.AccDBs, "AllForms");
                }
                else if (com.MoreLst[0].ToString().Trim() == "2")
                {
                    formDefs = accOper.GetPorperty(accOper.AccDBs, "AllReports");
                }
                // DoCmd is fetched once before the loop and reused for whichever open call the
                // kind selects.
                docmdObj = accOper.GetPorperty(accOper.AccApp, "DoCmd");
                countObj = accOper.GetPorperty(formDefs, "Count");
                for (int i = 0; i < int.Parse(countObj.ToString()); i++)
                {
                    formDef = accOper.GetPorperty(formDefs, "Item", new object[] { i });
                    string formName = accOper.GetPorperty(formDef, "Name").ToString().Trim().ToUpper();
                    if (formName == com.MoreLst[1].ToString().Trim().ToUpper())
                    {
                        if (com.MoreLst[0].ToString().Trim() == "1")
                        {
                            accOper.CallMethod(docmdObj, "OpenForm", new object[] { formName, 1 });
                            formsObj = accOper.GetPorperty(accOper.AccApp, "Forms", new object[] { 0 });
                        }
                        else if (com.MoreLst[0].ToString().Trim() == "2")
                        {
                            accOper.CallMethod(docmdObj, "OpenReport", new object[] { formName, 1 });
                            formsObj = accOper.GetPorperty(accOper.AccApp, "Reports", new object[] { 0 });
                        }
                        // Controls are read from the form or report object itself, not from one
                        // section, unlike CheckCtlType and CheckPosition.
                        ctlsObj = accOper.GetPorperty(formsObj, "Controls");
                        ctlCount = accOper.GetPorperty(ctlsObj, "Count");
                        for (int j = 0; j < int.Parse(ctlCount.ToString()); j++)
                        {
                            ctlObj = accOper.GetPorperty(ctlsObj, "Item", new object[] { j });
                            if (accOper.GetPorperty(ctlObj, "Name").ToString().Trim().ToUpper() == com.MoreLst[2].ToString().Trim().ToUpper())
                            {
                                bool propsMatch = true;
                                for (int k = 0; k < com.RowLst.Count; k++)
                                {
                                    // The entry is split at each '=', and the first part names the
                                    // property to read. For example, Caption="OK" reads Caption
                                    // and expects "ok". An entry without '=' makes ss[1] throw,
                                    // and the catch scores 0.
                                    string[] ss = com.RowLst[k].ToString().Split(new char[] { '=' });
                                    // Both sides lose double quotes and are lower-cased, and the
                                    // actual value is trimmed. An actual OK and an expected "ok"
                                    // therefore both become ok.
                                    if (accOper.GetPorperty(ctlObj, ss[0].Trim()).ToString().Trim().ToLower().Replace("\"", "") != ss[1].Trim().ToLower().Replace("\"", ""))
                                    {
                                        propsMatch = false;
                                        break;
                                    }

                                }
                                if (propsMatch)
                                {
                                    Loger.LogNote("[CheckButton]检测命令按钮的属性正确！");
                                    return com.QValue;
                                }
                                else
                                {
                                    Loger.LogNote("[CheckButton]" + com.ErrInfo + "！");
                                    return 0;
                                }
                            }
                        }
                        // Reached when the object was found but held no control with the name.
                        // break leaves the loop, and the not-found message is logged with 0.
                        break;
                    }
                }
                Loger.LogNote("[CheckButton]错误,没有找到要评分的窗体，可能是窗体名称设置有误！");
                return 0;
            }
            catch (Exception exp)
            {
                Loger.LogNote("[CheckButton]错误" + exp.Message + "！");
                return 0;
            }
            finally
            {
                ctlObj = null;
                ctlsObj = null;
                formsObj = null;
                docmdObj = null;
                formDef = null;
                formDefs = null;
                ctlCount = null;
                countObj = null;
                if (accOper != null)
                {
                    accOper.Quit();
                }
                accOper = null;
                GC.Collect();
            }
        }
        /// <summary>
        /// 检测控件的位置是否正确
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public int CheckPosition(WyAccessCom com)
        {
            AccessOperate accOper = null;
            object FormDefs = null;
            object countObj = null;
            object formDef = null;
            object docmdObj = null;
            object formsObj = null;
            object secObj = null;
            object ctlsObj = null;
            object ctlObj = null;
            object ctlCount = null;
            try
            {
                if (com.MoreLst == null || com.MoreLst.Count != 4)
                {
                    Loger.LogNote("[CheckPosition]约定第一行项数不符合要求,该行必须有8项组成！");
                    return 0;
                }

                accOper = new AccessOperate(Path.Combine(com.TestPath, com.DbName));
                if (com.MoreLst[0].ToString().Trim() == "1")
                {
                    FormDefs = accOper.GetPorperty(accOper.AccDBs, "AllForms");
                }
                else if (com.MoreLst[0].ToString().Trim() == "2")
                {
                    FormDefs = accOper.GetPorperty(accOper.AccDBs, "AllReports");
                }

                docmdObj = accOper.GetPorperty(accOper.AccApp, "DoCmd");
                countObj = accOper.GetPorperty(FormDefs, "Count");
                for (int i = 0; i < int.Parse(countObj.ToString()); i++)
                {
                    formDef = accOper.GetPorperty(FormDefs, "Item", new object[] { i });
                    string formName = accOper.GetPorperty(formDef, "Name").ToString().Trim().ToUpper();
                    if (formName == com.MoreLst[1].ToString().Trim().ToUpper())
                    {
                        if (com.MoreLst[0].ToString().Trim() == "1")
                        {
                            accOper.CallMethod(docmdObj, "OpenForm", new object[] { formName, 1 });
                            formsObj = accOper.GetPorperty(accOper.AccApp, "Forms", new object[] { 0 });
                        }
                        else if (com.MoreLst[0].ToString().Trim() == "2")
                        {
                            accOper.CallMethod(docmdObj, "OpenReport", new object[] { formName, 1 });
                            formsObj = accOper.GetPorperty(accOper.AccApp, "Reports", new object[] { 0 });
                        }
                        // The section index must be numeric text. Otherwise Convert.ToInt32 throws
                        // and the catch scores 0.
                        secObj = accOper.GetPorperty(formsObj, "Section", new object[] { Convert.ToInt32(com.MoreLst[2].ToString().Trim()) });
                        ctlsObj = accOper.GetPorperty(secObj, "Controls");
                        ctlCount = accOper.GetPorperty(ctlsObj, "Count");
                        for (int j = 0; j < int.Parse(ctlCount.ToString()); j++)
                        {
                            ctlObj = accOper.GetPorperty(ctlsObj, "Item", new object[] { j });
                            if (accOper.GetPorperty(ctlObj, "Name").ToString().Trim().ToUpper() == com.MoreLst[3].ToString().Trim().ToUpper())
                            {
                                if (com.RowLst == null)  //这样就全部不用设置了
                                {
                                    Loger.LogNote("[CheckPosition]检测控件的位置正确！");
                                    return com.QValue;
                                }

                                // Each "Property=Value" entry is handled as in CheckButton. The
                                // first mismatch logs ErrInfo and scores 0.
                                for (int k = 0; k < com.RowLst.Count; k++)
                                {
                                    string[] ss = com.RowLst[k].ToString().Split(new char[] { '=' });
                                    if (accOper.GetPorperty(ctlObj, ss[0].Trim()).ToString().Trim().ToLower().Replace("\"", "") != ss[1].Trim().ToLower().Replace("\"", ""))
                                    {
                                        Loger.LogNote("[CheckPosition]" + com.ErrInfo + "！");
                                        return 0;
                                    }

                                }
                                Loger.LogNote("[CheckPosition]检测控件的位置正确！");
                                return com.QValue;
                            }
                        }
                        break;
                    }
                }
                Loger.LogNote("[CheckPosition]错误,没有找到要评分的窗体，可能是窗体名称设置有误！");
                return 0;
            }
            catch (Exception exp)
            {
                Loger.LogNote("[CheckPosition]错误" + exp.Message + "！");
                return 0;
            }
            finally
            {
                ctlObj = null;
                ctlsObj = null;
                secObj = null;
                formsObj = null;
                docmdObj = null;
                formDef = null;
                FormDefs = null;
                ctlCount = null;
                countObj = null;
                if (accOper != null)
                {
                    accOper.Quit();
                }
                accOper = null;
                GC.Collect();
            }
        }
        /// <summary>
        /// 检测宏的名称是否正确,宏组有一样的方法
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public int CheckMacroName(WyAccessCom com)
        {
            AccessOperate accOper = null;
            object macroDefs = null;
            object countObj = null;
            object macroDef = null;
            try
            {
                // Only a lower bound is tested. A list with three or more items is accepted here,
                // but even a found macro then falls through to 0.
                if (com.MoreLst == null || com.MoreLst.Count < 1)
                {
                    Loger.LogNote("[CheckMacroName]约定第一行项数不符合要求,该行必须有5项组成！");
                    return 0;
                }
                accOper = new AccessOperate(Path.Combine(com.TestPath, com.DbName));
                macroDefs = accOper.GetPorperty(accOper.AccDBs, "AllMacros");
                countObj = accOper.GetPorperty(macroDefs, "Count");
                for (int i = 0; i < int.Parse(countObj.ToString()); i++)
                {
                    macroDef = accOper.GetPorperty(macroDefs, "Item", new object[] { i });
                    if (accOper.GetPorperty(macroDef, "Name").ToString().Trim().ToUpper() == com.MoreLst[0].ToString().Trim().ToUpper())
                    {
                        // For a flag other than "true" or "false", neither branch fires, so the
                        // loop continues and the method ends at the not-found 0.
                        if (com.MoreLst.Count == 1 || (com.MoreLst.Count == 2 && com.MoreLst[1].ToString().Trim().ToLower() == "true"))
                        {
                            Loger.LogNote("[CheckMacroName]检测宏或宏组的名称正确！");
                            return com.QValue;
                        }
                        else if (com.MoreLst.Count == 2 && com.MoreLst[1].ToString().Trim().ToLower() == "false")
                        {
                            Loger.LogNote("[CheckMacroName]宏设置错误," + com.ErrInfo + "！");
                            return 0;
                        }
                    }
                }
                // With the flag "false", reaching this line means no macro had the name, which is
                // what the expectation asks for.
                if (com.MoreLst.Count == 2 && com.MoreLst[1].ToString().Trim().ToLower() == "false")
                {
                    Loger.LogNote("[CheckMacroName]检测宏或宏组的名称正确！");
                    return com.QValue;
                }
                Loger.LogNote("[CheckMacroName]错误,没有找到要评分的宏，可能是宏名称设置有误！");
                return 0;
            }
            catch (Exception exp)
            {
                Loger.LogNote("[CheckMacroName]错误" + exp.Message + "！");
                return 0;
            }
            finally
            {
                macroDefs = null;
                countObj = null;
                macroDef = null;
                if (accOper != null)
                {
                    accOper.Quit();
                }
                accOper = null;
                GC.Collect();
            }
        }
        /// <summary>
        /// 检测字段的属性
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public int Acc_Checkfieldrule(WyAccessCom com)
        {
            if (com.MoreLst == null || com.MoreLst.Count != 1)
            {
                Loger.LogNote("[FieldProperty]约定第一行项数不符合要求,该行必须有5项组成！");
                return 0;
            }
            if (com.RowLst == null || com.RowLst.Count < 1)
            {
                Loger.LogNote("[FieldProperty]约定的行数不符合要求,该约定必须大于1行！");
                return 0;
            }
            string path = Path.Combine(com.TestPath, com.DbName);
            Loger.LogNote("[FieldProperty]数据库路径" + path + "！");
            AccessOperate accOper = null;
            object currDb = null;
            object queryDefs = null;
            object queryCount = null;
            object queryDef = null;
            object db = null;
            object queryDbField = null;
            object queryObj = null;
            try
            {
                accOper = new AccessOperate(path);
                currDb = accOper.GetPorperty(accOper.AccApp, "CurrentData");
                queryDefs = accOper.GetPorperty(currDb, "AllTables");
                queryCount = accOper.GetPorperty(queryDefs, "Count");
                // The DAO database from CurrentDb is closed in the finally block before Access is
                // quit. TableDefs(TableName) is fetched before the name check, so if that lookup
                // throws, the catch scores 0.
                db = accOper.CallMethod(accOper.AccApp, "CurrentDb", null);
                queryObj = accOper.GetPorperty(db, "TableDefs", new object[] { com.TableName });
                for (int queryIndex = 0; queryIndex < int.Parse(queryCount.ToString()); queryIndex++)
                {
                    //遍历判断表的名称
                    queryDef = accOper.GetPorperty(queryDefs, "Item", new object[] { queryIndex });
                    // AllTables is used only to confirm the name. The expected name is upper-cased
                    // but not trimmed.
                    if (accOper.GetPorperty(queryDef, "Name").ToString().Trim().ToUpper() == com.TableName.ToUpper())
                    {
                        for (int comIndex = 0; comIndex < com.RowLst.Count; comIndex++)
                        {
                            // The entry is trimmed, lower-cased and stripped of double quotes
                            // before splitting, so expected values are compared in lower case.
                            // Each actual value below is lower-cased and stripped of quotes the
                            // same way.
                            string str = com.RowLst[comIndex].ToString().Trim().ToLower().Replace("\"", "");
                            // Only the first '=' splits the entry, so values may contain '='
                            // themselves: "r=>=0" gives key "r" and value ">=0". An entry with no
                            // '=' gives -1, Substring throws and the catch scores 0.
                            int i = str.IndexOf("=");
                            string[] pair = new string[2] { str.Substring(0, i), str.Substring(i + 1) };
                            // pair always has two elements, so this branch is never taken.
                            if (pair.Length < 2)
                            {
                                Loger.LogNote("[FieldProperty]约定设置错误！");
                                return 0;
                            }
                            // The field object is looked up again for each entry, using the
                            // trimmed MoreLst[0] name.
                            queryDbField = accOper.GetPorperty(queryObj, "Fields", new object[] { com.MoreLst[0].ToString().Trim() });
                            // Keys: m input mask, sz size, dp decimal places, se display control
                            // and row source, r validation rule, t validation text, n required, c
                            // caption, f and nf frozen columns, h hidden column, d default value,
                            // s named format, my number format.
                            switch (pair[0])
                            {
                                case "m":
                                    //检测输入掩码
                                    object im = accOper.GetPorperty(queryDbField, "Properties", new object[] { "inputmask" });
                                    if (accOper.GetPorperty(im, "value").ToString().ToLower().Replace("\"", "").Trim()
                                        != pair[1])
                                    {
                                        Loger.LogNote("[Acc_Checkfieldrule]" + com.ErrInfo + "！");
                                        im = null;
                                        return 0;
                                    }
                                    break;
                                case "sz":
                                    object sz = accOper.GetPorperty(queryDbField, "Properties", new object[] { "Size" });
                                    if (accOper.GetPorperty(sz, "Value").ToString().ToLower().Replace("\"", "").Trim().Trim()
                                        != pair[1])
                                    {
                                        Loger.LogNote("[Acc_Checkfieldrule]" + com.ErrInfo + "！");
                                        sz = null;
                                        return 0;
                                    }
                                    break;
                                case "dp":
                                    object dp = accOper.GetPorperty(queryDbField, "Properties", new object[] { "DecimalPlaces" });
                                    if (accOper.GetPorperty(dp, "Value").ToString().ToLower().Replace("\"", "").Trim()
                                        != pair[1])
                                    {
                                        Loger.LogNote("[Acc_Checkfieldrule]" + com.ErrInfo + "！");
                                        dp = null;
                                        return 0;
                                    }
                                    break;
                                case "se":
                                    // The se value needs three '|'-separated parts, compared in
                                    // order with DisplayControl, RowSourceType and RowSource. With
                                    // fewer parts, reading a missing index can throw, and the
                                    // catch scores 0.
                                    string[] se = pair[1].Trim().Split(new char[] { '|' });
                                    object sedisplaycontrol = accOper.GetPorperty(queryDbField, "Properties", new object[] { "displaycontrol" });
                                    string sedisplayvalue = accOper.GetPorperty(sedisplaycontrol, "Value").ToString().ToLower().Replace("\"", "").Trim();
                                    object seRowSourceType = accOper.GetPorperty(queryDbField, "Properties", new object[] { "RowSourceType" });
                                    string seRowSourceTypevalue = accOper.GetPorperty(seRowSourceType, "Value").ToString().ToLower().Replace("\"", "").Trim();
                                    object seRowSource = accOper.GetPorperty(queryDbField, "Properties", new object[] { "RowSource" });
                                    string seRowSourcevalue = accOper.GetPorperty(seRowSource, "Value").ToString().ToLower().Replace("\"", "").Trim();
                                    if (se[0] != sedisplayvalue
                                        || se[1] != seRowSourceTypevalue
                                        || se[2] != seRowSourcevalue)
                                    {
                                        Loger.LogNote("[Acc_Checkfieldrule]" + com.ErrInfo + "！");
                                        sedisplaycontrol = null;
                                        seRowSourceType = null;
                                        seRowSource = null;
                                        return 0;
                                    }
                                    break;
                                case "r":
                                    //检测有效性规则
                                    string ValidationRul = accOper.GetPorperty(queryDbField, "ValidationRule").ToString().ToLower().Replace("\"", "").Trim();
                                    // The rule matches if it equals any alternative. Only the
                                    // whole value was trimmed, so spaces around '|' stay in the
                                    // parts; for example, "r=>0|>=0" works as written.
                                    string[] ValidationRule = pair[1].Trim().Split(new char[] { '|' });
                                    bool r = false;
                                    for (int j = 0; j < ValidationRule.Length; j++)
                                    {
                                        if (ValidationRul == ValidationRule[j])
                                        {
                                            r = true;
                                            break;
                                        }
                                    }
                                    if (!r)
                                    {
                                        Loger.LogNote("[Acc_Checkfieldrule]" + com.ErrInfo + "！");
                                        return 0;
                                    }
                                    break;
                                case "t":
                                    // Unlike r and d, the t and c alternatives are trimmed one by
                                    // one before the comparison.
                                    string ValidationTex = accOper.GetPorperty(queryDbField, "ValidationText").ToString().ToLower().Replace("\"", "").Trim();
                                    string[] ValidationText = pair[1].Split(new char[] { '|' });
                                    r = false;
                                    for (int j = 0; j < ValidationText.Length; j++)
                                    {
                                        if (ValidationTex == ValidationText[j].Trim())
                                        {
                                            r = true;
                                            break;
                                        }
                                    }
                                    if (!r)
                                    {
                                        Loger.LogNote("[Acc_Checkfieldrule]" + com.ErrInfo + "！");
                                        return 0;
                                    }
                                    break;
                                case "n":
                                    // Required is compared through its lower-cased text, so an
                                    // expectation is written as, for example, "n=true".
                                    if (accOper.GetPorperty(queryDbField, "Required").ToString().ToLower().Replace("\"", "").Trim()
                                        != pair[1])
                                    {
                                        Loger.LogNote("[Acc_Checkfieldrule]" + com.ErrInfo + "！");
                                        return 0;
                                    }
                                    break;
                                case "c":
                                    object obc = accOper.GetPorperty(queryDbField, "Properties", new object[] { "caption" });
                                    string tmpc = accOper.GetPorperty(obc, "Value").ToString().ToLower().Replace("\"", "").Trim();
                                    string[] caption = pair[1].Split(new char[] { '|' });
                                    r = false;
                                    for (int j = 0; j < caption.Length; j++)
                                    {
                                        if (tmpc == caption[j].Trim())
                                        {
                                            r = true;
                                            break;
                                        }
                                    }
                                    if (!r)
                                    {
                                        Loger.LogNote("[Acc_Checkfieldrule]" + com.ErrInfo + "！");
                                        obc = null;
                                        return 0;
                                    }
                                    break;
                                case "f":
                                    //检测冻结列
                                    object frozenProp = accOper.GetPorperty(queryObj, "Properties", new object[] { "FrozenColumns" });
                                    // FrozenColumns is read from the table definition. f requires
                                    // more than one frozen column, then compares the field's
                                    // ColumnOrder with the value. For example, FrozenColumns 3
                                    // with ColumnOrder 2 passes "f=2", while FrozenColumns 1 fails
                                    // whatever the value.
                                    int frozenIndex = Convert.ToInt32(accOper.GetPorperty(frozenProp, "Value").ToString().ToLower().Replace("\"", "").Trim());
                                    if (frozenIndex > 1)
                                    {
                                        //检测列的次序
                                        object orderProp = accOper.GetPorperty(queryDbField, "Properties", new object[] { "ColumnOrder" });
                                        if (accOper.GetPorperty(orderProp, "Value").ToString().ToLower().Replace("\"", "").Trim()
                                            != pair[1].Trim())
                                        {
                                            Loger.LogNote("[Acc_Checkfieldrule]" + com.ErrInfo + "！");
                                            frozenProp = null;
                                            orderProp = null;
                                            return 0;
                                        }
                                    }
                                    else
                                    {
                                        Loger.LogNote("[Acc_Checkfieldrule]" + com.ErrInfo + "！");
                                        return 0;
                                    }
                                    break;
                                case "nf":
                                    //检测字段不能是冻结列
                                    frozenProp = accOper.GetPorperty(queryObj, "Properties", new object[] { "FrozenColumns" });
                                    frozenIndex = Convert.ToInt32(accOper.GetPorperty(frozenProp, "Value").ToString().ToLower().Replace("\"", "").Trim());
                                    object zfd = accOper.GetPorperty(queryDbField, "Properties", new object[] { "ColumnOrder" });
                                    int colindex = Convert.ToInt32(accOper.GetPorperty(zfd, "Value").ToString().ToLower().Replace("\"", ""));
                                    // nf fails when the field's ColumnOrder is nonzero and below
                                    // FrozenColumns. With FrozenColumns 3, ColumnOrder 2 fails
                                    // while 0 and 5 pass. The value after '=' is not read by nf.
                                    if (colindex < frozenIndex && colindex != 0)
                                    {
                                        Loger.LogNote("[Acc_Checkfieldrule]" + com.ErrInfo + "！");
                                        frozenProp = null;
                                        zfd = null;
                                        return 0;
                                    }
                                    break;
                                case "h":
                                    //检测列是否隐藏
                                    object hi = accOper.GetPorperty(queryDbField, "Properties", new object[] { "ColumnHidden" });
                                    // ColumnHidden text is compared without trimming against the
                                    // value, for example "h=true".
                                    if (accOper.GetPorperty(hi, "Value").ToString().ToLower().Replace("\"", "")
                                        != pair[1])
                                    {
                                        Loger.LogNote("[Acc_Checkfieldrule]" + com.ErrInfo + "！");
                                        hi = null;
                                        return 0;
                                    }
                                    break;
                                case "d":
                                    // DefaultValue is stripped of quotes and lower-cased. When the
                                    // field's Type reads 8, the '#' marks are removed and a
                                    // parseable value is rewritten as yyyy-MM-dd, so the
                                    // expectation must be written in that form. If parsing fails,
                                    // the text stays as it is.
                                    string DefaultValu = accOper.GetPorperty(queryDbField, "DefaultValue").ToString().Replace("\"", "").ToLower();
                                    if (accOper.GetPorperty(queryDbField, "Type").ToString() == "8")
                                    {
                                        DefaultValu = DefaultValu.Replace("#", "");
                                        try
                                        {
                                            DefaultValu = DateTime.Parse(DefaultValu).ToString("yyyy-MM-dd");
                                        }
                                        catch { }
                                    }
                                    string[] DefaultValue = pair[1].Split(new char[] { '|' });
                                    r = false;
                                    for (int j = 0; j < DefaultValue.Length; j++)
                                    {
                                        if (DefaultValu == DefaultValue[j])
                                        {
                                            r = true;
                                            break;
                                        }
                                    }
                                    if (!r)
                                    {
                                        Loger.LogNote("[Acc_Checkfieldrule]" + com.ErrInfo + "！");
                                        return 0;
                                    }
                                    break;
                                case "s":
                                    object forma = accOper.GetPorperty(queryDbField, "Properties", new object[] { "Format" });
                                    string strformat = accOper.GetPorperty(forma, "Value").ToString().ToLower().Replace("\"", "").Trim();
                                    // Named formats are converted to their localized names before
                                    // comparing, so an expectation written with the localized name
                                    // matches either spelling stored in the database. Unmapped
                                    // formats are compared as stored.
                                    strformat = getChinaDataCode(strformat);  //转换
                                    if (strformat.ToLower() != pair[1])
                                    {
                                        Loger.LogNote("[Acc_Checkfieldrule]" + com.ErrInfo + "！");
                                        forma = null;
                                        return 0;
                                    }
                                    break;
                                case "my":
                                    forma = accOper.GetPorperty(queryDbField, "Properties", new object[] { "Format" });
                                    strformat = accOper.GetPorperty(forma, "Value").ToString().ToLower().Replace("\"", "").Trim();
                                    // Number formats go through getChinaMoney in the same way
                                    // before the comparison.
                                    strformat = getChinaMoney(strformat);  //转换
                                    if (strformat.ToLower() != pair[1])
                                    {
                                        Loger.LogNote("[Acc_Checkfieldrule]" + com.ErrInfo + "！");
                                        forma = null;
                                        return 0;
                                    }
                                    break;
                            }
                        }
                        // Reached after every entry has passed, or straight away when RowLst holds
                        // only unhandled keys.
                        Loger.LogNote("[FieldProperty]检测字段属性正确！");
                        return com.QValue;
                    }
                }

                // Reached when no table in AllTables had the name.
                Loger.LogNote("[FieldProperty]" + com.ErrInfo + "！");
                return 0;
            }
            catch (Exception exp)
            {
                Loger.LogNote("[FieldProperty]错误：" + exp.Message);
                return 0;
            }
            finally
            {
                queryDef = null;
                queryDefs = null;
                queryObj = null;
                queryDbField = null;
                // The DAO database is closed before Quit. db is only non-null after accOper was
                // created.
                if (db != null)
                {
                    accOper.CallMethod(db, "Close", null);
                }
                db = null;
                if (accOper != null)
                {
                    accOper.Quit();
                }
                accOper = null;
                GC.Collect();
            }
        }
        /// <summary>
        /// Maps Access named date, time and yes/no format names to their Chinese names, matching
        /// case-insensitively through ToUpper. Any other text is returned unchanged. For example,
        /// "short date" becomes "短日期", while a custom pattern is returned as given.
        /// </summary>
        private string getChinaDataCode(string format)
        {
            switch (format.ToUpper())
            {
                case "GENERAL DATE":
                    return "常规日期";
                case "LONG DATE":
                    return "长日期";
                case "MEDIUM DATE":
                    return "中日期";
                case "SHORT DATE":
                    return "短日期";
                case "LONG TIME":
                    return "长时间";
                case "MEDIUM TIME":
                    return "中时间";
                case "SHORT TIME":
                    return "短时间";
                case "YES/NO":
                    return "是/否";
                default:
                    return format;
            }
        }
        /// <summary>
        /// Maps number formats to Chinese names in the same way. Two currency patterns that differ
        /// only in their yen sign both map to "货币", and General Number, Fixed, Standard, Percent
        /// and Scientific get their own names. The caller lower-cases the format first, which
        /// leaves the symbol patterns unchanged because they contain no letters.
        /// </summary>
        private string getChinaMoney(string format)
        {
            switch (format.ToUpper())
            {
                case "￥#,##0.00;￥-#,##0.00":
                    return "货币";
                case @"¥#,##0.00;¥-#,##0.00":
                    return "货币";
                case "GENERAL NUMBER":
                    return "常规数字";
                case "€#,##0.00;€-#,##0.00":
                    return "欧元";
                case "FIXED":
                    return "固定";
                case "STANDARD":
                    return "标准";
                case "PERCENT":
                    return "百分比";
                case "SCIENTIFIC":
                    return "科学记数";
                default:
                    return format;
            }
        }
        /// <summary>
        /// 检测查询产生的新表
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public int CheckQueryNewTable(WyAccessCom com)
        {
            if (com.MoreLst == null || com.MoreLst.Count != 2)
            {
                Loger.LogNote("[CheckQueryNewTable]约定第一行项数不符合要求,该行必须有5S项组成！");
                return 0;
            }
            if (com.RowLst == null || com.RowLst.Count < 1)
            {
                Loger.LogNote("[CheckQueryNewTable]约定的行数不符合要求,该约定必须大于1行！");
                return 0;
            }
            AccessOperate accOper = null;
            bool zFind = false;
            bool tempMade = false;
            string path = Path.Combine(com.TestPath, com.DbName);
            object currDb = null;
            object queryDefs = null;
            object queryCount = null;
            object queryDef = null;
            try
            {
                accOper = new AccessOperate(path);
                currDb = accOper.GetPorperty(accOper.AccApp, "CurrentData");
                queryDefs = accOper.GetPorperty(currDb, "AllTables");
                queryCount = accOper.GetPorperty(queryDefs, "Count");
                // The loop does not stop at a match, and zFind can only become true. The expected
                // name is upper-cased without trimming.
                for (int i = 0; i < int.Parse(queryCount.ToString()); i++)
                {
                    queryDef = accOper.GetPorperty(queryDefs, "Item", new object[] { i });
                    if (accOper.GetPorperty(queryDef, "Name").ToString().Trim().ToUpper() == com.MoreLst[1].ToString().ToUpper())
                    {
                        zFind = true;
                    }
                }

                help.openConnection(path);
                string[] restrictions = { null, null, com.MoreLst[0].ToString() };
                Loger.LogNote("[CheckQueryNewTable]开始获取视图信息");
                DataTable viewTable = help.conn.GetSchema("Views", restrictions);
                if (viewTable.Rows.Count < 1)
                {
                    restrictions = new string[] { null, null, com.MoreLst[0].ToString(), null };
                    Loger.LogNote("[CheckQueryRule]开始获取存储过程信息");
                    viewTable = help.conn.GetSchema("Procedures", restrictions);
                }
                string viewDef = "";
                if (restrictions.Length == 3)
                {
                    // Here only double-quoted patterns get '*' converted to '%', and '?' becomes
                    // '_' after lower-casing. The procedure text is lower-cased too, unlike in
                    // CheckQueryResult.
                    viewDef = viewTable.Rows[0]["view_definition"].ToString().Replace("\"*", "\"%").Replace("*\"", "%\"").ToLower().Replace("?", "_");  //处理上单号搜索的问题
                }
                else if (restrictions.Length == 4)
                {
                    viewDef = viewTable.Rows[0]["Procedure_definition"].ToString().Replace("\"*", "\"%").Replace("*\"", "%\"").ToLower().Replace("?", "_");   //处理上单号搜索的问题
                }
                if (zFind)
                {
                    // When the target table already exists, the make-table query is rewritten to
                    // write into temp_<name>. The student's own table is then left untouched and
                    // the fresh result is graded. For example, "select * into result from t"
                    // becomes "select * into temp_result from t"; only the INTO target is renamed.
                    viewDef = Regex.Replace(viewDef, @"(\binto\s+\[?)" + Regex.Escape(com.MoreLst[1].ToString().ToLower()), "${1}temp_" + com.MoreLst[1].ToString().ToLower());
                }
                // When the target table did not exist, the statement creates it under its own
                // name, and that table stays in the file after the check.
                help.excuteSql(viewDef, path);
                tempMade = zFind;
                DataTable dbTable;
                string[] correctRow = com.RowLst[0].ToString().Split(new char[] { '|' });
                if (zFind)
                {
                    // The table that was just written is read back, the temp_ copy or the target
                    // itself, with its name lower-cased.
                    dbTable = help.dataTable("select * from temp_" + com.MoreLst[1].ToString().ToLower(), path);
                }
                else
                {
                    dbTable = help.dataTable("select * from " + com.MoreLst[1].ToString().ToLower(), path);
                }
                if (dbTable.Columns.Count != correctRow.Length)
                {
                    Loger.LogNote("[CheckQueryNewTable]数据库" + com.DbName + "中表" + com.MoreLst[1].ToString().ToLower() + "列数不符合要求！");
                    return 0;
                }
                // As in CheckQueryResult, the number of rows must equal the number of data lines
                // after the header.
                if (dbTable.Rows.Count != com.RowLst.Count - 1)
                {
                    Loger.LogNote("[CheckQueryNewTable]数据库" + com.DbName + "中表" + com.MoreLst[1].ToString().ToLower() + "行数据内容不符合要求！");
                    return 0;
                }
                for (int i = 0; i < dbTable.Columns.Count; i++)
                {
                    int expectedIndex = -1;
                    for (int j = 0; j < correctRow.Length; j++)
                    {
                        if (dbTable.Columns[i].ColumnName.ToLower().Trim() == correctRow[j].Trim().ToLower())
                        {
                            expectedIndex = j;
                            break;
                        }
                    }
                    if (expectedIndex == -1)
                    {
                        Loger.LogNote("[CheckQueryNewTable]数据库" + com.DbName + "中表" + com.MoreLst[1].ToString().ToLower() + "中不存在列名" + dbTable.Columns[i].ColumnName + "！");
                        return 0;
                    }
                    for (int j = 0; j < dbTable.Rows.Count; j++)
                    {
                        bool isRight = false;
                        string correct = com.RowLst[j + 1].ToString().Split(new char[] { '|' })[expectedIndex].Trim().ToLower();
                        if (dbTable.Rows[j][i].ToString().Trim().ToLower() == correct || correct == "*")
                        {
                            isRight = true;
                        }
                        else  //这里为了适应日期的比较
                        {
                            try
                            {
                                // Convert.ToDateTime gives full DateTime equality, so the time of
                                // day must agree too, unlike the day-level comparison in
                                // CheckQueryResult.
                                DateTime d1 = Convert.ToDateTime(correct);
                                DateTime d2 = Convert.ToDateTime(dbTable.Rows[j][i].ToString().Trim().ToLower());
                                if (d1 == d2)
                                {
                                    isRight = true;
                                }
                            }
                            catch { }
                        }
                        if (!isRight)
                        {
                            Loger.LogNote("[CheckQueryNewTable]数据库" + com.DbName + "中表" + com.MoreLst[1].ToString().ToLower() + "中第" + (j + 1) + "行第" + (i + 1) + "列内容设置错误！");
                            return 0;
                        }
                    }
                }
                Loger.LogNote("[CheckQueryNewTable]检测查询执行的结果正确！");
                return com.QValue;
            }
            catch (Exception exp)
            {
                Loger.LogNote("[CheckQueryNewTable]错误" + exp.Message);
                return 0;
            }
            finally
            {
                currDb = null;
                queryDefs = null;
                queryDef = null;
                queryCount = null;
                // The temp_ copy exists only when the target table was already in the file before
                // grading and the make-table statement ran. Dropping it then returns the file to
                // that state whether the check passed, failed or threw.
                if (tempMade)  //我们产生的表必须删除！
                {
                    // The drop runs before the connection is closed and help is cleared, because
                    // it goes through the helper.
                    string sqlDelTable = "drop table temp_" + com.MoreLst[1].ToString().ToLower();
                    help.excuteSql(sqlDelTable, path);
                }
                if (help.conn.State == ConnectionState.Open)
                {
                    help.conn.Close();
                }
                help = null;
                if (accOper != null)
                {
                    accOper.Quit();
                }
                accOper = null;
                GC.Collect();
            }
        }
        /// <summary>
        /// 检测设置的选项的是否正确
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public int CheckOption(WyAccessCom com)
        {
            AccessOperate accOper = null;
            try
            {
                bool kindAllowed = true;
                accOper = new AccessOperate(Path.Combine(com.TestPath, com.DbName));
                foreach (string str in com.RowLst)
                {
                    // set[1] is only the text between the first and second '='. An entry with no
                    // '=' makes set[1] throw, and the catch scores 0.
                    string[] set = str.Split(new string[] { "=" }, StringSplitOptions.None);
                    if (accOper.CallMethod(accOper.AccApp, "GetOption", new object[] { set[0] }).ToString() == set[1])
                    {
                        kindAllowed = true;
                    }
                    else
                    {
                        kindAllowed = false;
                        break;
                    }
                }
                if (kindAllowed)
                {
                    return com.QValue;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception exp)
            {
                Loger.LogNote("[CheckOption]错误" + exp.Message + "！");
                return 0;
            }
            finally
            {
                // Access is quit whenever it was started. Unlike the other Access checks, no
                // GC.Collect follows.
                if (accOper != null)
                {
                    accOper.Quit();
                }
                accOper = null;
            }
        }
    }
}
