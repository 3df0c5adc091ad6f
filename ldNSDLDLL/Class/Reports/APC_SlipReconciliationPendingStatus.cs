using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The slips pending reconciliation as on a date, for one kind of instruction, of a branch or all.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_SlipReconciliationPendingStatus
    {
        public Database OraConnection { get; set; }

        public DataTable SlipReconciliationPendingStatus(string LoginName, string Password, string DataString, int FirmNumber,
                                                         DateTime AsOnDate, int Instruction, string BranchCode, string FiredFrom,
                                                         ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_slipreconciliationpendingstatus");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idasondate", DbType.Date, AsOnDate);
            OraConnection.AddInParameter(dbCommand, "ininstruction", DbType.Int32, Instruction);
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_slipreconciliationpendingstatus", out ErrorMessage);
        }
    }
}
