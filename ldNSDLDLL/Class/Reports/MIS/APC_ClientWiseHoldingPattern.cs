using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The holding pattern by client: the holdings above a quantity, market value or share of the total.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ClientWiseHoldingPattern
    {
        public Database OraConnection { get; set; }

        public DataTable ClientWiseHoldingPattern(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                                  string BranchCode, string SortOrder, decimal Quantity, decimal MarketValue, decimal HoldingPercentage,
                                                  string HoldingType, string FiredFrom, ref string ErrorMessage)
        {
            return HoldingPattern(OraConnection, "dpnsdl.sp_clientwiseholdingpattern", FirmNumber, FromDate, ToDate, BranchCode, SortOrder, Quantity,
                                  MarketValue, HoldingPercentage, HoldingType, FiredFrom, out ErrorMessage);
        }

        /// <summary>
        /// Runs a holding pattern procedure (by client or by ISIN: they take the same criteria).
        /// </summary>
        internal static DataTable HoldingPattern(Database OraConnection, string vProcedure, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                                 string BranchCode, string SortOrder, decimal Quantity, decimal MarketValue, decimal HoldingPercentage,
                                                 string HoldingType, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, vProcedure, FirmNumber, FromDate, ToDate);
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icsortorder", DbType.AnsiString, SortOrder);
            OraConnection.AddInParameter(dbCommand, "inquantity", DbType.Decimal, Quantity);
            OraConnection.AddInParameter(dbCommand, "inmarketvalue", DbType.Decimal, MarketValue);
            OraConnection.AddInParameter(dbCommand, "inholdingpercentage", DbType.Decimal, HoldingPercentage);
            OraConnection.AddInParameter(dbCommand, "icholdingtype", DbType.AnsiString, HoldingType);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_holdingpattern", out ErrorMessage);
        }
    }
}
