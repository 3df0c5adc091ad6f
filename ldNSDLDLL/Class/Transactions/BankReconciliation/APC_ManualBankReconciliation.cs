using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Transactions.BankReconciliation
{
    /// <summary>
    /// Manual bank reconciliation: a bank account's cash bank entries of a month, of the reconciliation
    /// state asked for, and the balances as per the books and as per the bank on the clearance date.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ManualBankReconciliation
    {
        public enum ReconciliationType
        {
            Unrecociled,
            Recociled,
            All
        }

        public Database OraConnection { get; set; }

        public DataSet ManualBankReconciliation(string LoginName, string Password, string DataString, int FirmNumber, DateTime ClearanceDate,
                                                string AccountCode, int Month, ReconciliationType RecoType, string FinancialYear, string FiredFrom,
                                                out string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_manualbankreconciliation");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idclearancedate", DbType.Date, ClearanceDate);
            OraConnection.AddInParameter(dbCommand, "icaccountcode", DbType.AnsiString, AccountCode);
            OraConnection.AddInParameter(dbCommand, "inmonth", DbType.Int32, Month);
            OraConnection.AddInParameter(dbCommand, "icrecotype", DbType.AnsiString, RecoType.ToString());
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteDataSet(OraConnection, dbCommand, out ErrorMessage, "cur_out_entries", "cur_out_balances");
        }
    }
}
