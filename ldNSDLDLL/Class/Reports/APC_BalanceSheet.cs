using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The balance sheet of the financial year up to a date. Runs on OraConnection, the caller's session; a failure
    /// comes back in the message.
    /// </summary>
    public class APC_BalanceSheet
    {
        public Database OraConnection { get; set; }

        public DataTable BalanceSheet(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime EndDate,
                                      string FinancialYear, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_balancesheet",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idenddate", EndDate,
                "icfinancialyear", FinancialYear, "icfiredfrom", FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_balancesheet", out ErrorMessage);
        }
    }
}
