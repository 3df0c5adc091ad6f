using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The group-wise trial balance of a period: a row per account group (CGROUPCODE, CACCOUNTGROUPTYPE). Runs on
    /// OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_GroupwiseTrialBalance
    {
        public Database OraConnection { get; set; }

        public DataTable GroupwiseTrialBalance(string LoginName, string Password, string DataString, int FirmNumber, DateTime StartDate, DateTime EndDate,
                                               string FinancialYear, string BranchCode, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_groupwisetrialbalance",
                "infirmnumber", FirmNumber, "idstartdate", StartDate, "idenddate", EndDate,
                "icfinancialyear", FinancialYear, "icbranchcode", BranchCode, "icfiredfrom", FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_groupwisetrialbalance", out ErrorMessage);
        }
    }
}
