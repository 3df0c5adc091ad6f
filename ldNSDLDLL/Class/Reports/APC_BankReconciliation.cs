using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The bank reconciliation of a bank account as on a date: the book's entries and the bank's. Runs on
    /// OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_BankReconciliation
    {
        public Database OraConnection { get; set; }

        public DataSet BankReconciliation(string LoginName, string Password, string DataString, int FirmNumber, string BankCode, DateTime FromDate,
                                          string FinancialYear, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_bankreconciliation",
                "infirmnumber", FirmNumber, "icbankcode", BankCode, "idfromdate", FromDate,
                "icfinancialyear", FinancialYear, "icfiredfrom", FiredFrom);
            return OraProcedure.ExecuteDataSet(OraConnection, dbCommand, out ErrorMessage, "cur_out_bankreconciliation");
        }
    }
}
