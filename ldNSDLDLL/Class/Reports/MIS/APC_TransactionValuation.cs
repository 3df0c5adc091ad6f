/*
 * Builds the call for the valuation procedure by hand rather than through
 * ReportCriteria.PeriodCommand. It adds the quantity-or-value choice, the side and the threshold
 * between the firm number and the dates. ClientRange.AddClients then adds the client criteria, and
 * the result is read from one cursor.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The transactions of a period above a quantity or value. Runs on OraConnection, the caller's session;
    /// a failure comes back in the message.
    /// </summary>
    public class APC_TransactionValuation
    {
        public Database OraConnection { get; set; }

        public DataTable TransactionValuation(string LoginName, string Password, string DataString, int FirmNumber, string QtyOrValuation,
                                              string DrCr, decimal GreaterAmountQty, DateTime FromDate, DateTime ToDate, string FromClientCode,
                                              string ToClientCode, string FromName, string ToName, string UDSClients, string BranchCode,
                                              string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_transactionvaluation");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icqtyorvaluation", DbType.AnsiString, QtyOrValuation);
            OraConnection.AddInParameter(dbCommand, "icdrcr", DbType.AnsiString, DrCr);
            // GreaterAmountQty is the threshold, read as a quantity or an amount according to
            // QtyOrValuation. It goes as a decimal, so fractional values are kept.
            OraConnection.AddInParameter(dbCommand, "ingreateramountqty", DbType.Decimal, GreaterAmountQty);
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            // The client criteria come between the dates and the branch. The arguments go in the
            // order list, names, codes, which differs from this method's own parameter order.
            ClientRange.AddClients(OraConnection, dbCommand, UDSClients, FromName, ToName, FromClientCode, ToClientCode);
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_transactionvaluation", out ErrorMessage);
        }
    }
}
