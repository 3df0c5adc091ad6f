/*
 * Runs a master's stored procedure for a firm and returns the one cursor the caller names as a
 * table. List passes only the firm number and the caller tag. ConditionList also passes the
 * starting row, the search condition and the client range. Both hand the built command to
 * OraProcedure.ExecuteTable, which sets ErrorMessage.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The calls the masters share: the list of a master of the firm, from its procedure's one cursor.
    /// </summary>
    internal static class MasterProcedure
    {
        /// <summary>
        /// The procedure and cursor names come from the caller, so one method serves every master
        /// whose procedure takes just the firm number and the caller tag.
        /// </summary>
        public static DataTable List(Database OraConnection, string vProcedureName, int FirmNumber, string FiredFrom, string vCursorName, out string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand(vProcedureName);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, vCursorName, out ErrorMessage);
        }

        /// <summary>
        /// A page of a master from a row on, with the condition the screen searches on.
        /// </summary>
        public static DataTable ConditionList(Database OraConnection, string vProcedureName, string vCursorName, int FirmNumber, int CurrentRowNo,
                                              string ConditionField, string ConditionString, string ConditionValue, string FiredFrom, string UDSClients,
                                              string FromName, string ToName, string FromClientCode, string ToClientCode, out string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand(vProcedureName);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "incurrentrowno", DbType.Int32, CurrentRowNo);
            OraConnection.AddInParameter(dbCommand, "icconditionfield", DbType.AnsiString, ConditionField);
            OraConnection.AddInParameter(dbCommand, "icconditionstring", DbType.AnsiString, ConditionString);
            OraConnection.AddInParameter(dbCommand, "icconditionvalue", DbType.AnsiString, ConditionValue);
            // ClientRange.AddClients adds the client-range parameters from the UDS list and the
            // name and code ranges, as given. They go between the condition value and icfiredfrom,
            // in the same sequence as the other inputs.
            ClientRange.AddClients(OraConnection, dbCommand, UDSClients, FromName, ToName, FromClientCode, ToClientCode);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, vCursorName, out ErrorMessage);
        }
    }
}
