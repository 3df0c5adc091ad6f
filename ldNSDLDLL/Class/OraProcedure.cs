using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Oracle.ManagedDataAccess.Client;

namespace ldNSDLDLL.Class
{
    /// <summary>
    /// How every APC_ class runs a dpnsdl procedure on the Database it is handed: the procedure's
    /// message comes back in the out-parameter oresult, its tables in ref cursors. A failure of the
    /// call itself comes back as the message, as the procedures' own errors do.
    /// </summary>
    internal static class OraProcedure
    {
        public const string ResultParameter = "oresult";

        /// <summary>
        /// Runs the procedure and returns its tables, one per cursor, in the order named.
        /// </summary>
        public static DataSet ExecuteDataSet(Database OraConnection, DbCommand dbCommand, out string ErrorMessage, params string[] vCursorNames)
        {
            try
            {
                // Added after the caller's in-parameters; 5000 bounds the message length.
                OraConnection.AddOutParameter(dbCommand, ResultParameter, DbType.AnsiString, 5000);
                // One ref cursor per name; the tables come back in this order.
                foreach (string vCursorName in vCursorNames)
                    dbCommand.Parameters.Add(new OracleParameter(vCursorName, OracleDbType.RefCursor, ParameterDirection.Output));
                DataSet ds = OraConnection.ExecuteDataSet(dbCommand);
                // Read only after the call; a null result becomes an empty message.
                ErrorMessage = Convert.ToString(OraConnection.GetParameterValue(dbCommand, ResultParameter));
                return ds;
            }
            catch (Exception ex)
            {
                // A failed call gives null and its exception text, so callers tell failure by the
                // null return, not by the message.
                ErrorMessage = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Runs the procedure and returns the table of its one cursor, in no DataSet, so that the caller can add it to its own.
        /// </summary>
        public static DataTable ExecuteTable(Database OraConnection, DbCommand dbCommand, string vCursorName, out string ErrorMessage)
        {
            DataSet ds = ExecuteDataSet(OraConnection, dbCommand, out ErrorMessage, vCursorName);
            if (ds == null)
                return null;
            DataTable dt = ds.Tables[0];
            // Detached so the caller can add it to its own DataSet; a table still owned by one
            // cannot be added.
            ds.Tables.Remove(dt);
            return dt;
        }

        /// <summary>
        /// Runs a procedure that returns no table, and returns its message.
        /// </summary>
        public static string ExecuteNonQuery(Database OraConnection, DbCommand dbCommand)
        {
            try
            {
                OraConnection.AddOutParameter(dbCommand, ResultParameter, DbType.AnsiString, 5000);
                OraConnection.ExecuteNonQuery(dbCommand);
                return Convert.ToString(OraConnection.GetParameterValue(dbCommand, ResultParameter));
            }
            catch (Exception ex)
            {
                // Exception text and procedure message come back alike.
                return ex.Message;
            }
        }
    }
}
