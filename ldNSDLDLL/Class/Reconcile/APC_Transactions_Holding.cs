using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reconcile
{
    /// <summary>
    /// Reconciles the transactions against the holdings as on a date and returns the differences.
    /// Runs on OraConnection, the caller's session; the procedure writes its file in the server's output
    /// path and moves it to the local path with the database server's login. A failure comes back in the message.
    /// </summary>
    public class APC_Transactions_Holding
    {
        public Database OraConnection { get; set; }

        public DataTable RecoTransactionHolding(string LoginName, string Password, string DataString, int FirmNumber, DateTime AsOnDate, string FiredFrom,
                                                string ServerOutputPath, string LocalOutputPath, string DBServerUserName, string DBServerPassword, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_recotransactionholding");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idasondate", DbType.Date, AsOnDate);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            OraConnection.AddInParameter(dbCommand, "icserveroutputpath", DbType.AnsiString, ServerOutputPath);
            OraConnection.AddInParameter(dbCommand, "iclocaloutputpath", DbType.AnsiString, LocalOutputPath);
            OraConnection.AddInParameter(dbCommand, "icdbserverusername", DbType.AnsiString, DBServerUserName);
            OraConnection.AddInParameter(dbCommand, "icdbserverpassword", DbType.AnsiString, DBServerPassword);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_recotransactionholding", out ErrorMessage);
        }
    }
}
