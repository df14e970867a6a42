// Stand-in for the Inm.Data library's DBHelper, which no package registry serves: only the members
// AccessHelper.dataTable calls. Compiled into MileBex (see src/MileBex.csproj).
using System.Data;
using System.Data.Common;
using System.Data.Odbc;

namespace Inm.Data
{
    public static class DBHelper
    {
        /// <summary>What FillDataSet disposes after filling.</summary>
        public enum DisposeChain
        {
            /// <summary>The adapter, its select command and that command's connection.</summary>
            DA_AND_COMMAND_AND_CONN
        }

        /// <summary>A data adapter whose select command is the given command.</summary>
        public static DbDataAdapter CreateDataAdapter(DbCommand command)
        {
            return new OdbcDataAdapter((OdbcCommand)command);
        }

        /// <summary>Fills a new DataSet through the adapter, then disposes what the chain names.</summary>
        public static DataSet FillDataSet(DbDataAdapter adapter, DisposeChain chain)
        {
            DbCommand command = adapter.SelectCommand;
            try
            {
                DataSet ds = new DataSet();
                adapter.Fill(ds);
                return ds;
            }
            finally
            {
                adapter.Dispose();
                if (command != null)
                {
                    DbConnection conn = command.Connection;
                    command.Dispose();
                    if (conn != null)
                    {
                        conn.Dispose();
                    }
                }
            }
        }
    }
}
