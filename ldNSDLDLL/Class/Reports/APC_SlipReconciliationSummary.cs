using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The slip reconciliation summary: the slips of a period counted, for one kind of instruction, of a branch or all.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_SlipReconciliationSummary
    {
        public Database OraConnection { get; set; }

        public DataTable SlipReconciliationSummary(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                                   int Instruction, string BranchCode, string FiredFrom, ref string ErrorMessage)
        {
            return SlipReconciliationProcedure.ExecuteTable(OraConnection, "sp_slipreconciliationsummary", FirmNumber, FromDate, ToDate, Instruction, BranchCode,
                                                            FiredFrom, out ErrorMessage);
        }
    }
}
