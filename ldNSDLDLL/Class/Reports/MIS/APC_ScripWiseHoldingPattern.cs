using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The holding pattern by ISIN: the holdings above a quantity, market value or share of the total.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ScripWiseHoldingPattern
    {
        public Database OraConnection { get; set; }

        public DataTable ScripWiseHoldingPattern(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                                 string BranchCode, string SortOrder, decimal Quantity, decimal MarketValue, decimal HoldingPercentage,
                                                 string HoldingType, string FiredFrom, ref string ErrorMessage)
        {
            return APC_ClientWiseHoldingPattern.HoldingPattern(OraConnection, "dpnsdl.sp_scripwiseholdingpattern", FirmNumber, FromDate, ToDate, BranchCode,
                                                               SortOrder, Quantity, MarketValue, HoldingPercentage, HoldingType, FiredFrom, out ErrorMessage);
        }
    }
}
