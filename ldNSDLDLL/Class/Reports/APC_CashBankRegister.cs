using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The cash and bank register of an account for a period. Runs on OraConnection, the caller's session; a failure
    /// comes back in the message.
    /// </summary>
    public class APC_CashBankRegister
    {
        /// <summary>
        /// Must be set before calling; each call builds a new command on it.
        /// </summary>
        public Database OraConnection { get; set; }

        public DataTable CashBankRegister(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                          string AccountCode, string BranchCode, string FinancialYear, string FiredFrom, out string ErrorMessage)
        {
            // One account for a period, not a range; parameter names and values go in pairs.
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_cashbankregister",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idtodate", ToDate,
                "icaccountcode", AccountCode, "icbranchcode", BranchCode,
                "icfinancialyear", FinancialYear, "icfiredfrom", FiredFrom);
            // The cursor name must match the procedure's own.
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_cashbankregister", out ErrorMessage);
        }
    }
}
