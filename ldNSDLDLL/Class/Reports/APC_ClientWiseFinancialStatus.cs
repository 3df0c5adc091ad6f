using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The clients' financial status for a period: ledger balance and, if asked, the holding's value. Runs on
    /// OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ClientWiseFinancialStatus
    {
        public Database OraConnection { get; set; }

        public DataTable ClientWiseFinancialStatus(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                                   DateTime HoldingDate, DateTime ClosingDate, bool IsHoldingValuation, bool IsShowAccountDetails,
                                                   string FinancialYear, string BranchCode, string FiredFrom, bool IsExcludeZero, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_clientwisefinancialstatus",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idtodate", ToDate,
                "idholdingdate", HoldingDate, "idclosingdate", ClosingDate, "icisholdingvaluation", IsHoldingValuation,
                "icisshowaccountdetails", IsShowAccountDetails, "icfinancialyear", FinancialYear, "icbranchcode", BranchCode,
                "icfiredfrom", FiredFrom, "icisexcludezero", IsExcludeZero);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_clientwisefinstatus", out ErrorMessage);
        }
    }
}
