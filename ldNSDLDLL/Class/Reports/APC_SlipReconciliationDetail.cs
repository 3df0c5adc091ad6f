using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The slip reconciliation detail: each slip of a period, for one kind of instruction, of a branch or all.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_SlipReconciliationDetail
    {
        public Database OraConnection { get; set; }

        public DataTable SlipReconciliationDetail(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                                  int Instruction, string BranchCode, string FiredFrom, ref string ErrorMessage)
        {
            return SlipReconciliationProcedure.ExecuteTable(OraConnection, "sp_slipreconciliationdetail", FirmNumber, FromDate, ToDate, Instruction, BranchCode,
                                                            FiredFrom, out ErrorMessage);
        }
    }
}
