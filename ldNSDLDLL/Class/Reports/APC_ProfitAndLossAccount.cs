using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The profit and loss account of a period. Runs on OraConnection, the caller's session; a failure comes back in
    /// the message.
    /// </summary>
    public class APC_ProfitAndLossAccount
    {
        public Database OraConnection { get; set; }

        public DataTable ProfitAndLossAccount(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                              string FinancialYear, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_profitandlossaccount",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idtodate", ToDate,
                "icfinancialyear", FinancialYear, "icfiredfrom", FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_profitandloss", out ErrorMessage);
        }
    }
}
