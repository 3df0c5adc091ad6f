using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Transactions.BankReconciliation
{
    /// <summary>
    /// Automatic bank reconciliation: a bank account's cash bank entries and the bank's own statement
    /// lines, of the reconciliation state asked for. Runs on OraConnection, the caller's session; a
    /// failure comes back in the message.
    /// </summary>
    public class APC_AutoBankReconciliation
    {
        public enum ReconciliationType
        {
            Unrecociled,
            Recociled,
            All
        }

        public Database OraConnection { get; set; }

        public DataSet AutoBankReconciliation(string LoginName, string Password, string DataString, int FirmNumber, string AccountCode,
                                              ReconciliationType RecoType, string FinancialYear, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_autobankreconciliation");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icaccountcode", DbType.AnsiString, AccountCode);
            OraConnection.AddInParameter(dbCommand, "icrecotype", DbType.AnsiString, RecoType.ToString());
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteDataSet(OraConnection, dbCommand, out ErrorMessage, "cur_out_bookentries", "cur_out_bankentries");
        }
    }
}
