using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// How the slip reconciliation procedures (detail, summary) are run: the slips of a period for one kind
    /// of instruction, of a branch or all, in one table.
    /// </summary>
    internal static class SlipReconciliationProcedure
    {
        public static DataTable ExecuteTable(Database OraConnection, string vProcedure, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                             int Instruction, string BranchCode, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl." + vProcedure);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            OraConnection.AddInParameter(dbCommand, "ininstruction", DbType.Int32, Instruction);
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_" + vProcedure.Substring(3), out ErrorMessage);
        }
    }
}
