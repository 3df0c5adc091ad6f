using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reconcile
{
    /// <summary>
    /// Slip reconciliation: the slips of a period of an instruction kind, status and entry mode, in a
    /// branch. Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_SlipReconciliation
    {
        public Database OraConnection { get; set; }

        public DataTable SlipReconciliation(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                            int Instruction, int Status, int Mode, string BranchCode, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_slipreconciliationdetails");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            OraConnection.AddInParameter(dbCommand, "ininstruction", DbType.Int32, Instruction);
            OraConnection.AddInParameter(dbCommand, "instatus", DbType.Int32, Status);
            OraConnection.AddInParameter(dbCommand, "inmode", DbType.Int32, Mode);
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_slipreconciliation", out ErrorMessage);
        }
    }
}
