using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class
{
    /// <summary>
    /// For the procedures whose tables the callers read by name: each table comes from the cursor
    /// cur_out_&lt;name&gt; and carries its name in the DataSet.
    /// </summary>
    internal static class OraTables
    {
        public static DataSet ExecuteDataSet(Database OraConnection, DbCommand dbCommand, out string ErrorMessage, params string[] vTableNames)
        {
            string[] vCursorNames = new string[vTableNames.Length];
            for (int i = 0; i < vTableNames.Length; i++)
                vCursorNames[i] = "cur_out_" + vTableNames[i].ToLowerInvariant();
            DataSet ds = OraProcedure.ExecuteDataSet(OraConnection, dbCommand, out ErrorMessage, vCursorNames);
            for (int i = 0; ds != null && i < ds.Tables.Count && i < vTableNames.Length; i++)
                ds.Tables[i].TableName = vTableNames[i];
            return ds;
        }

        /// <summary>
        /// A yes/no choice as the procedures take it.
        /// </summary>
        public static string Flag(bool vValue)
        {
            return vValue ? "Y" : "N";
        }
    }
}
