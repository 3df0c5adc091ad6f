/*
 * Shared by the voucher printing classes: one method builds the call for whichever procedure it is
 * given. It adds the firm, period, client range, voucher number range and financial year, then
 * reads the single cursor that procedure opens.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// How the voucher printing procedures (cash/bank receipts, payments, journal vouchers) are run:
    /// the same criteria, one table of vouchers.
    /// </summary>
    internal static class VoucherProcedure
    {
        public static DataTable ExecuteTable(Database OraConnection, string vProcedure, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                             string FromClientCode, string ToClientCode, string FromClientName, string ToClientName,
                                             string FromVoucherNo, string ToVoucherNo, string UDSClients, string FinancialYear, string FiredFrom,
                                             out string ErrorMessage)
        {
            // vProcedure comes without its schema, and the same string yields the cursor name
            // below. For example, sp_journalvoucher runs dpnsdl.sp_journalvoucher and reads
            // cur_out_journalvoucher.
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl." + vProcedure);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            ClientRange.AddClients(OraConnection, dbCommand, UDSClients, FromClientName, ToClientName, FromClientCode, ToClientCode);
            OraConnection.AddInParameter(dbCommand, "icfromvoucherno", DbType.AnsiString, FromVoucherNo);
            OraConnection.AddInParameter(dbCommand, "ictovoucherno", DbType.AnsiString, ToVoucherNo);
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            // Substring(3) drops the first three characters, whatever they are, so a name shorter
            // than three characters throws ArgumentOutOfRangeException.
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_" + vProcedure.Substring(3), out ErrorMessage);
        }
    }
}
