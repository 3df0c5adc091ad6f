using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The cheques deposited into a bank account in a period, by voucher number range, to print the deposit slips.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ChequeDeposit
    {
        public Database OraConnection { get; set; }

        public DataTable ChequeDeposit(string LoginName, string Password, string DataString, int FirmNumber,
                                       DateTime FromDate, DateTime ToDate, string AccountCode, string FromVoucherNo, string ToVoucherNo,
                                       string FinancialYear, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_chequedeposit");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            OraConnection.AddInParameter(dbCommand, "icaccountcode", DbType.AnsiString, AccountCode);
            OraConnection.AddInParameter(dbCommand, "icfromvoucherno", DbType.AnsiString, FromVoucherNo);
            OraConnection.AddInParameter(dbCommand, "ictovoucherno", DbType.AnsiString, ToVoucherNo);
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_chequedeposit", out ErrorMessage);
        }
    }
}
