/*
 * Bundles database and query values such as connection method, database, table and column names,
 * count, row lists, error text and a test path into one object. Each property reads or writes its
 * backing field directly, with no checks and no logic of its own.
 */
using System.Collections;

namespace MileBex
{
    #region AccessCom类
    /// <summary>
    /// The constructor sets nothing, so the strings and lists stay null and QValue stays 0 until a
    /// caller assigns them.
    /// </summary>
    class WyAccessCom
    {
        private string _conventionName;      //连接方式
        private string _dbName;              //数据库名
        private string _tableName;           //数据表名
        private int _qValue;                 //返回总数
        private string _errInfo;             //错误信息
        /// <summary>
        /// These are untyped ArrayLists, so readers must cast each element back to the type that
        /// was stored.
        /// </summary>
        private ArrayList _moreLst;          //所有数据总数
        private ArrayList _rowLst;           //数据
        private string _testPath;            //测试路径
        private string _columnName;          //列名

        public WyAccessCom()
        {

        }
        #region 属性

        #region get set传递属性
        public string ConventionName
        {
            get { return _conventionName; }
            set { _conventionName = value; }
        }


        public string DbName
        {
            get { return _dbName; }
            set { _dbName = value; }
        }

        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        public int QValue
        {
            get { return _qValue; }
            set { _qValue = value; }
        }

        public string ErrInfo
        {
            get { return _errInfo; }
            set { _errInfo = value; }
        }

        /// <summary>
        /// The setter keeps the caller's list reference rather than a copy, so later changes to
        /// that list show through this property.
        /// </summary>
        public ArrayList MoreLst
        {
            get { return _moreLst; }
            set { _moreLst = value; }
        }

        public ArrayList RowLst
        {
            get { return _rowLst; }
            set { _rowLst = value; }
        }

        public string TestPath
        {
            get { return _testPath; }
            set { _testPath = value; }
        }

        #endregion

        #endregion

        #region 列名
        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }
        #endregion
    }
    #endregion
}
