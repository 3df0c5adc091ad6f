using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The trial balance of a period, in summary or by account. Runs on OraConnection, the caller's session; a
    /// failure comes back in the message.
    /// </summary>
    public class APC_TrialBalance
    {
        public Database OraConnection { get; set; }

        public DataTable TrialBalance(string LoginName, string Password, string DataString, int FirmNumber, DateTime StartDate, DateTime EndDate,
                                      bool IsSummaryType, string FinancialYear, string BranchCode, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_trialbalance",
                "infirmnumber", FirmNumber, "idstartdate", StartDate, "idenddate", EndDate, "icissummarytype", IsSummaryType,
                "icfinancialyear", FinancialYear, "icbranchcode", BranchCode, "icfiredfrom", FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_trialbalance", out ErrorMessage);
        }
    }
}
