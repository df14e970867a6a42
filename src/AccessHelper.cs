/*
 * Runs SQL against an Access database file and reads its schema, either through one OleDb
 * connection and command per instance or by driving the Access application through AccessOperate.
 * Each statement method calls openConnection, which tries the Jet provider and then ACE, runs the
 * shared command and closes the connection in finally. GetPrimaryKeys, GetIndexes, GetColumnInfo
 * and GetForeignKeysInfo query conn directly and never open it, so they need it open first, as
 * GetTableNames leaves it. dataTable uses its own ODBC connection instead. VB_GetColumnInfo and
 * GetTableAttribute each start and quit their own Access instance, and FieldInfo, IndexInfo and
 * ForeignKeysInfo only carry the results as strings.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Data.Odbc;
using Inm.Data;

namespace MileBex
{
    class AccessHelper
    {
        //mdb/accdb
        internal static bool UseAceDriver { get; set; }
        static AccessHelper()
        {
           
        }

        /// <summary>
        /// Shared by every OleDb method of this instance. closeConnection disposes it after each
        /// statement, and the schema readers use it as they find it, so it must be open when they
        /// run.
        /// </summary>
        public OleDbConnection conn = new OleDbConnection();
        /// <summary>
        /// Bound to conn in openConnection. Each method overwrites CommandText, so one instance can
        /// serve only one call at a time.
        /// </summary>
        public OleDbCommand comm = new OleDbCommand();

        public AccessHelper()
        {

        }
        /// <summary>
        /// Acts only while the connection is Closed. If it is already open, accessMdb is ignored
        /// and the file opened earlier stays in use. The Jet provider is tried first, then ACE on
        /// any failure, and a second failure reaches the caller.
        /// </summary>
        public void openConnection(string accessMdb)
        {
            if(conn.State ==System.Data.ConnectionState.Closed)
            { 
                // Data Source is the path exactly as passed, with nothing added or checked.
                conn.ConnectionString="Provider=Microsoft.Jet.OleDb.4.0;Data Source="+accessMdb;
                comm.Connection = conn;
                try
                {
                    conn.Open();
                }
                catch (Exception)
                {
                    // This fallback provider is the one that also reads the newer .accdb format.
                    conn.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + accessMdb;
                    comm.Connection = conn;
                    try
                    {
                        conn.Open();
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// When the shared connection is open, closes it and disposes it and the command;
        /// openConnection sets the connection string again, so a later call can reopen it.
        /// </summary>
        private void closeConnection()
        {
            // Nothing happens unless the open succeeded, so a failed openConnection leaves conn
            // and comm undisposed.
            if (conn.State == ConnectionState.Open)
            {
                conn.Close();               
                conn.Dispose();
                comm.Dispose();
                
            }
        }
        /// <summary>
        /// 执行SQL语句,并返回影响到的记录数
        /// </summary>
        /// <param name="sqlstr">SQL语句</param>
        /// <param name="accessMdb">Access数据库文件的全路径，如：ccL.mdb</param>
        /// <returns>返回影响到的记录数</returns>
        public int excuteSql(string sqlstr, string accessMdb)
        {
            int len = 0;
            try
            {
                openConnection(accessMdb);
                comm.CommandType = System.Data.CommandType.Text;
                comm.CommandText = sqlstr;
                // For INSERT, UPDATE and DELETE this is the number of rows changed. Statements
                // that change no rows, such as DDL, give -1.
                len = comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on both success and failure, so the connection never stays open after a
                // statement.
                closeConnection();
            }
            return len;
        }
        /// <summary>
        /// 执行 sql语句 带参数化
        /// </summary>
        /// <param name="sqlstr"> 
        /// sql语句实例：insert into tb_class (dwmc,dwjc,dwbh) values (@dwmc_1,@dwjc_2,@dwbh_3);  可以看出@dwmc_1是参数
        /// </param>
        /// <param name="mdb">access数据库的位置</param>
        /// <param name="parameters">参数</param>
        /// <returns>返回影响到的记录数</returns>
        public int excuteSql(string sqlstr, string mdb, params System.Data.OleDb.OleDbParameter[] parameters)
        {
            int len = 0;

            try
            {
                // The parameters go onto the shared command. OleDb binds them by position, not by
                // name, so the array order must match the order of the @ placeholders in sqlstr.
                openConnection(mdb);
                 comm.CommandType = System.Data.CommandType.Text;
                comm.CommandText = sqlstr;
                // A call with no parameters arrives as an empty array, so the loop is skipped and
                // the text runs as it is.
                if (parameters.Length != 0)
                {
                    foreach (OleDbParameter p in parameters)
                    {
                        comm.Parameters.Add(p);
                    }
                }

               len = comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                closeConnection();

            }
            return len;
        }
        /// <summary>
        /// 返回数据集对象
        /// </summary>
        /// <param name="sqlstr">SQL语句</param>
        /// <param name="accessMdb">.mdb数据库文件路径</param>
        /// <returns></returns>
        public DataSet dataSet(string sqlstr, string accessMdb)
        {
            DataSet ds = new DataSet();
            // The adapter reuses the shared command as its SelectCommand, so it reads through the
            // connection opened just below.
            OleDbDataAdapter dda = new OleDbDataAdapter();
            try
            {
                openConnection(accessMdb);
                comm.CommandType = CommandType.Text;
                comm.CommandText = sqlstr;
                dda.SelectCommand = comm;
                dda.Fill(ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                closeConnection();
            }
            // A filled DataSet holds its rows in memory, so it is still readable after
            // closeConnection has run.
            return ds;
        }


        /// <summary>
        /// 返回数据表对象
        /// </summary>
        /// <param name="sqlstr">SQL语句</param>
        /// <param name="mdb">数据库文件路径</param>
        /// <returns></returns>
        public DataTable dataTable(string sqlstr, string mdb)
        {
            try
            {
                // A separate ODBC connection whose driver accepts both .mdb and .accdb. It does
                // not touch conn or comm, so it works whatever state they are in. Exclusive=0
                // opens the file in shared mode.
                OdbcConnection odbQueryConn = new OdbcConnection("Driver={Microsoft Access Driver (*.mdb, *.accdb)};Exclusive=0;Dbq=" + mdb + ";");
                OdbcCommand odbQueryCmd = odbQueryConn.CreateCommand();
                odbQueryCmd.CommandText = sqlstr;

                // Tables[0] is the first table of the filled set, which is the result of the
                // single query.
                return DBHelper.FillDataSet(DBHelper.CreateDataAdapter(odbQueryCmd), DBHelper.DisposeChain.DA_AND_COMMAND_AND_CONN).Tables[0];
            }
            catch
            {

                // A bare throw passes the error on with its stack trace unchanged.
                throw;
            }
        }

        public object ExecuteScalar(string sqlStr, string mdb)
        {
            object returnObj = null;
            try
            {
                openConnection(mdb);
                comm.CommandType = System.Data.CommandType.Text;
                comm.CommandText = sqlStr;
                // Gives the first column of the first row. It returns null when there are no rows
                // and DBNull when that value is empty.
                returnObj = comm.ExecuteScalar();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                closeConnection();
            }
            return returnObj;
        }
        /// <summary>
        /// 获取数据库中所有表名
        /// </summary>
        /// <param name="dataBasePath">数据库路径</param>       
        public List<string> GetTableNames(string dataBasePath)
        {
            List<string> tableNames = new List<string>();
            // This sits outside the try, so a failed open reaches the caller. The connection stays
            // open afterwards, which is what the schema readers below rely on.
            openConnection(dataBasePath);
            try
            {
                DataTable dt = conn.GetSchema("tables");
                foreach (DataRow dr in dt.Rows)
                {
                    // Column 3 is TABLE_TYPE and column 2 is TABLE_NAME. Only the type "TABLE" is
                    // kept, which drops rows typed "SYSTEM TABLE", "VIEW" and the like.
                    if (dr[3].ToString() == "TABLE")
                    {
                        tableNames.Add(dr[2].ToString());
                    }
                }
            }
            catch
            {

            }
            // Errors while reading the schema are swallowed, so the caller gets the names gathered
            // so far, possibly none.
            return tableNames;
        }
        /// <summary>
        /// 获取表的主键
        /// </summary>
        /// <param name="tableName">表名</param>
        public List<string> GetPrimaryKeys(string tableName)
        {
            List<string> result = new List<string>();
            // The restriction array is catalog, schema, table name. This call sits outside the
            // try, so its errors reach the caller.
            DataTable MeatData = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Primary_Keys, new object[] { null, null, tableName });
            try
            {
                for (int i = 0; i < MeatData.Rows.Count; i++)
                {
                    // A key made of several columns gives one entry per column.
                    result.Add(MeatData.Rows[i]["COLUMN_NAME"].ToString());
                }
            }
            catch
            {
            }
            return result;
        }
        /// <summary>
        /// 取得指定数据库中表的索引
        /// </summary>
        /// <param name="tableName">表名</param>       
        public List<IndexInfo> GetIndexes(string tableName)
        {
            List<IndexInfo> resultInfos = new List<IndexInfo>();
            try
            {
                // The table name is the fifth restriction, after catalog, schema, index name and
                // type.
                DataTable schemaTable = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Indexes, new object[] { null, null, null, null, tableName });
                schemaTable.DefaultView.Sort = "ORDINAL_POSITION";
                // One row per index column, so a two-column index adds two IndexInfo entries with
                // the same IndexName.
                foreach (DataRow dr in schemaTable.Rows)
                {
                    IndexInfo info = new IndexInfo();
                    info.IndexName = dr["INDEX_NAME"].ToString();
                    info.ColumnName = dr["COLUMN_NAME"].ToString();

                    // UNIQUE is a boolean that prints as "True" or "False", so the lower-case
                    // compare gives Flag "1" for unique indexes and "0" for all others.
                    if (dr["UNIQUE"].ToString().ToLower() == "true")
                    {
                        info.Flag = "1";
                    }
                    else
                    {
                        info.Flag = "0";
                    }
                    resultInfos.Add(info);
                }
            }
            catch (Exception ex)
            {
                // On error the failure is only logged, and the entries read so far are returned.
                Loger.LogNote("[CheckIndexAcc]错误" + ex.Message + "！");
            }
            return resultInfos;
        }

        /// <summary>
        /// 取得指定数据库中表的字段结构
        /// </summary>
        /// <param name="tableName">表名</param>       
        public List<FieldInfo> GetColumnInfo(string tableName)
        {
            List<FieldInfo> resultInfos = new List<FieldInfo>();
            // Restrictions are catalog, schema, table, column, with only the table set. Errors
            // here are not caught.
            DataTable schemaTable = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, tableName, null });

            // The loop walks the DefaultView, sorted into the table's column order.
            schemaTable.DefaultView.Sort = "ORDINAL_POSITION";
            foreach (DataRowView dr in schemaTable.DefaultView)
            {
                FieldInfo info = new FieldInfo();
                string columnName = dr["COLUMN_NAME"].ToString();
                string dataType = dr["DATA_TYPE"].ToString();
                // Stays "" for types the switch does not list and for 128, so for example a date
                // column ends up with no size.
                string dataSize = "";
                //17 tinyint         3
                //2 smallint         5
                //3 int             10
                //4 real             38
                //5 float            53
                //131 numeric          38,1     
                //130 nvarchar          ?
                //6 money              
                //11 bit             无效(是/否)
                //128 OLE Object
                switch (dataType)
                {
                    // The numeric types take NUMERIC_PRECISION and types 130 and 11 take
                    // CHARACTER_MAXIMUM_LENGTH. For example, a 130 column with a maximum length of
                    // 50 gives "50". A DBNull value prints as "".
                    case "17":
                        dataSize = dr["NUMERIC_PRECISION"].ToString();
                        break;
                    case "2":
                        dataSize = dr["NUMERIC_PRECISION"].ToString();
                        break;
                    case "3":
                        dataSize = dr["NUMERIC_PRECISION"].ToString();
                        break;
                    case "4":
                        dataSize = dr["NUMERIC_PRECISION"].ToString();
                        break;
                    case "5":
                        dataSize = dr["NUMERIC_PRECISION"].ToString();
                        break;
                    case "131":
                        dataSize = dr["NUMERIC_PRECISION"].ToString();
                        break;
                    case "130":
                        dataSize = dr["CHARACTER_MAXIMUM_LENGTH"].ToString();
                        break;
                    case "6":
                        dataSize = dr["NUMERIC_PRECISION"].ToString();
                        break;
                    case "11":
                        dataSize = dr["CHARACTER_MAXIMUM_LENGTH"].ToString();
                        break;
                    case "128":
                        break;

                }
                info.ColumnName = columnName;
                info.DataType = dataType;
                info.DataSize = dataSize;
                resultInfos.Add(info);
            }
            return resultInfos;
        }


        /// <summary>
        /// VB方式 取得指定数据库中表的字段结构
        /// </summary>
        /// <param name="tableName">表名</param>       
        public List<FieldInfo> VB_GetColumnInfo(string tableName,string db)
        {
            // Reads field definitions through Access automation instead of OleDb. It opens db in a
            // new Access instance, finds tableName among AllTables, then reads each field's Name,
            // Type and Size from CurrentDb's TableDefs. Errors are logged and the fields read so
            // far are returned.
            List<FieldInfo> resultInfos = new List<FieldInfo>();
            AccessOperate VB_operate =null;
            object objCurData = null;
            object objAllT = null;
            object objTCount = null;
            object objCurDBs = null;
            object objTables = null;
          
            object objFields = null;
          
            object objFCount = null;
            object objField = null;
            object objTableDef = null;
            try
            {
             
                // If opening the file throws, the constructor quits Access itself, and VB_operate
                // stays null, so the finally block skips Quit.
                VB_operate = new AccessOperate(db);
                // 第一步，获取CurrentData对象
                objCurData = VB_operate.GetPorperty(VB_operate.AccApp, "CurrentData");
                // 第二步，通过引用AllTables，遍历指定数据库中的表
                objAllT = VB_operate.GetPorperty(objCurData, "AllTables");//获取属性
                //获取对象的数量
                objTCount = VB_operate.GetPorperty(objAllT, "Count");
            
                

                // Count is parsed from its string form before each step of the loop.
                for (int i = 0; i < int.Parse(objTCount.ToString()); i++)
                {
                    //遍历表集合
                    objTableDef = VB_operate.GetPorperty(objAllT, "Item", new object[] { i});
                    // The stored name is trimmed and both sides are upper-cased, so "Orders "
                    // matches "orders".
                    if (VB_operate.GetPorperty(objTableDef, "Name").ToString().Trim().ToUpper() == tableName.ToUpper())
                    {
                        // CurrentDb returns a database object that is closed in finally; it is
                        // kept in objCurDBs, which is separate from objCurData that holds
                        // CurrentData.
                        objCurDBs = VB_operate.CallMethod(VB_operate.AccApp, "CurrentDb", null);//方法
                        objTables = VB_operate.GetPorperty(objCurDBs, "TableDefs", new[] { tableName });
                     
                        objFields = VB_operate.GetPorperty(objTables, "Fields");
                      
                        objFCount = VB_operate.GetPorperty(objFields, "Count");
                        
                        for (int p = 0; p < int.Parse(objFCount.ToString()); p++)
                        {
                            FieldInfo info = new FieldInfo();
                            // Each field is fetched by its index through the Fields property of
                            // the table definition.
                            objField = VB_operate.GetPorperty(objTables, "Fields", new object[] { p});
                     

                            string columnName = VB_operate.GetPorperty(objField, "Name").ToString();
                            string dataType = VB_operate.GetPorperty(objField, "Type").ToString();
                            // Properties("Size") returns a property object, and its Value holds
                            // the length.
                            object objSize = VB_operate.GetPorperty(objField, "Properties", new object[] { "Size"});
                            string dataSize = VB_operate.GetPorperty(objSize, "Value").ToString();
                            info.ColumnName = columnName;

                            // Maps the Access field type number onto the ADO type numbers the
                            // answer key and FblnField use (text 202, memo 203, OLE 205); for
                            // example Access type 4 becomes "3". Unlisted types leave DataType
                            // null, and type 9 becomes an empty string.
                            switch (dataType)
                            {
                                case "1":
                                    info.DataType = "11";//Boolean                            
                                    break;
                                case "2":
                                    info.DataType = "17";//Byte
                                    break;
                                case "3":
                                    info.DataType = "2";//Integer
                                    break;
                                case "4":
                                    info.DataType = "3";//Long
                                    break;
                                case "5":
                                    info.DataType = "6";//Currency
                                    break;
                                case "6":
                                    info.DataType = "4";//Single
                                    break;
                                case "7":
                                    info.DataType = "5";//Double
                                    break;
                                case "8":
                                    info.DataType = "7";//Date
                                    break;
                                case "9":
                                    info.DataType = "";//Binary(Not supported)                        
                                    break;
                                case "10":
                                    info.DataType = "202";//Text
                                    break;
                                case "11":
                                    info.DataType = "205";//OLE
                                    break;
                                case "12":
                                    info.DataType = "203";//Memo
                                    break;   
                            }
                            // DataSize holds the automation Size value as text, whatever the
                            // mapped type is.
                            info.DataSize = dataSize;
                            resultInfos.Add(info);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from any automation call end the scan here and are only logged.
                Loger.LogNote("[CheckTableDefAcc]错误" + ex.Message + "！");
            }
            finally
            {
                objCurData = null;
                objAllT = null;
                objTCount = null;
                // objCurDBs is set only when a matching table was found, so the database object is
                // closed only in that case.
                if (objCurDBs != null)
                {
                    VB_operate.CallMethod(objCurDBs, "Close", null);//关闭当前数据库
                }
                objCurDBs = null;
                objTables = null;
                
                objFields = null;
               
                objFCount = null;
                objField = null;
                objTableDef = null;
                // Quit closes the open database and exits Access, so no Access process is left
                // behind once the method ends.
                if (VB_operate != null) { VB_operate.Quit(); }
                VB_operate = null;
            }

          
            return resultInfos;
        }

        /// <summary>
        /// 取得指定数据库中的外键信息
        /// </summary>
        /// <param name="tableName">表名</param>       
        public List<ForeignKeysInfo> GetForeignKeysInfo(string tableName)
        {
            List<ForeignKeysInfo> kResult = new List<ForeignKeysInfo>();
            try
            {
                // The six restrictions are PK catalog, schema and table, then FK catalog, schema
                // and table. tableName fills the PK table slot, so the rows are relations in which
                // this table is the referenced side.
                System.Data.DataTable dt = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Foreign_Keys,
                                                               new object[] { null, null, tableName, null, null, null });
                if (dt.Rows.Count > 0)
                {
                    foreach (System.Data.DataRow dr in dt.Rows)
                    {
                        ForeignKeysInfo foreignInfo = new ForeignKeysInfo();
                        foreignInfo.PkTableName = dr["PK_TABLE_NAME"].ToString();
                        foreignInfo.PKColumnName = dr["PK_COLUMN_NAME"].ToString();
                        foreignInfo.FKTableName = dr["FK_TABLE_NAME"].ToString();
                        foreignInfo.FKColumnName = dr["FK_COLUMN_NAME"].ToString();
                        foreignInfo.PkName = dr["PK_NAME"].ToString();
                        foreignInfo.FkName = dr["FK_NAME"].ToString();
                        kResult.Add(foreignInfo);
                    }
                }
                else
                {
                    // Unlike the other schema readers, this returns null instead of an empty list,
                    // both when there are no relations and on error, so callers must check for
                    // null.
                    kResult = null;
                }

            }
            catch (Exception ex)
            {
                Loger.LogNote("[CheckRelationAcc]错误" + ex.Message + "！");
                kResult = null;
            }
            return kResult;
        }
        /// <summary>
        /// 获取指定表的扩展属性
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="db"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetTableAttribute(string tableName, string db)
        {
            // Collects the table definition's properties as name and value pairs, using a fresh
            // Access instance that is closed in finally.
            Dictionary <string,string> tbAttribute=new Dictionary<string,string>();
            AccessOperate VB_operate = null;
            object objCurDBs = null;
            object objTables = null;
            object objAttribute = null;
            try
            {
                VB_operate = new AccessOperate(db);
                objCurDBs = VB_operate.CallMethod(VB_operate.AccApp, "CurrentDb", null);//方法              
                objTables = VB_operate.GetPorperty(objCurDBs, "TableDefs", new object[] { tableName});
                objAttribute = VB_operate.GetPorperty(objTables, "Properties");
                // The count is read once, from the Properties collection, before the loop reuses
                // objAttribute.
                int count = int.Parse(VB_operate.GetPorperty(objAttribute, "Count").ToString());
                
                for (int p = 0; p < count; p++)
                {                   
                    try
                    {
                        // objAttribute now holds a single property instead of the collection.
                        objAttribute = VB_operate.GetPorperty(objTables, "Properties", new object[] {p});
                        string name = VB_operate.GetPorperty(objAttribute, "Name").ToString();
                        string value = VB_operate.GetPorperty(objAttribute, "Value").ToString();
                        tbAttribute.Add(name, value);                        
                    }
                    catch
                    {
                        // A property whose Value cannot be read, or whose name is already in the
                        // dictionary, is skipped, so one bad property does not end the scan.
                        continue;
                    } 
                   
                }
                
               
            }
            catch (Exception ex)
            {

                // Outer failures, such as an unknown table name, are logged, and whatever was
                // collected is returned.
                Loger.LogNote("[CheckTbVal]错误" + ex.Message + "！");
            }
            finally
            {
                // objCurDBs is null when CurrentDb was never reached, and then there is nothing to
                // close.
                if (objCurDBs != null)
                {
                    VB_operate.CallMethod(objCurDBs, "Close", null);//关闭当前数据库
                    objCurDBs = null;
                }

                objCurDBs = null;
                objTables = null;
                objAttribute = null;

                // Exits the Access instance started for this call, whether or not the read
                // succeeded.
                if (VB_operate != null) { VB_operate.Quit(); }
                VB_operate = null;
            }
            return tbAttribute;
        }
    }
    #region 公共类


    /// <summary>
    /// 字段结构
    /// </summary>
    class FieldInfo
    {
        private string columnName;
        /// <summary>
        /// 字段名称
        /// </summary>
        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }
        /// <summary>
        /// The type number as text: the schema DATA_TYPE from GetColumnInfo, or the mapped value
        /// from VB_GetColumnInfo, which can be null or "".
        /// </summary>
        private string dataType;
        /// <summary>
        /// 字段类型
        /// </summary>
        public string DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }
        /// <summary>
        /// Precision or length as text, and "" for types that take none.
        /// </summary>
        private string dataSize;
        /// <summary>
        /// 字段长度
        /// </summary>
        public string DataSize
        {
            get { return dataSize; }
            set { dataSize = value; }
        }
    }
    /// <summary>
    /// 索引结构
    /// </summary>
    class IndexInfo
    {
        private string indexName;
        /// <summary>
        /// 索引名称
        /// </summary>
        public string IndexName
        {
            get { return indexName; }
            set { indexName = value; }
        }
        private string columnName;
        /// <summary>
        /// 字段名称
        /// </summary>
        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }
        /// <summary>
        /// "1" for a unique index and "0" otherwise, as set by GetIndexes.
        /// </summary>
        private string flag;
        /// <summary>
        /// Type
        /// </summary>
        public string Flag
        {
            get { return flag; }
            set { flag = value; }
        }
    }
    /// <summary>
    /// 外键结构
    /// </summary>
    class ForeignKeysInfo
    {
        // 主表
        private string pkTableName;
        /// <summary>
        /// Set from PK_TABLE_NAME of a Foreign_Keys schema row. Each property below is likewise set
        /// from its matching column in GetForeignKeysInfo.
        /// </summary>
        public string PkTableName
        {
            get { return pkTableName; }
            set { pkTableName = value; }
        }
        // 主键
        private string pKColumnName;
        public string PKColumnName
        {
            get { return pKColumnName; }
            set { pKColumnName = value; }
        }
        // 外键表名
        private string fKTableName;
        public string FKTableName
        {
            get { return fKTableName; }
            set { fKTableName = value; }
        }
        // 外健ID
        private string fKColumnName;
        public string FKColumnName
        {
            get { return fKColumnName; }
            set { fKColumnName = value; }
        }
        // 主键名称
        private string pkName;
        public string PkName
        {
            get { return pkName; }
            set { pkName = value; }
        }
        //外键名称
        private string fkName;
        public string FkName
        {
            get { return fkName; }
            set { fkName = value; }
        }

    }

    #endregion
}
