/*
 * Runs dpnsdl.sp_ledgerregister for a firm and a period and returns the rows of its output cursor.
 * ReportCriteria.PeriodCommand first sets the firm and the dates. ClientRange.AddClients then adds
 * the client criteria from the UDS value, the name range and the code range, and the branch,
 * voucher type and financial year follow.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The ledger register of the clients for a period. Runs on OraConnection, the caller's session; a
    /// failure comes back in the message.
    /// </summary>
    public class APC_LedgerRegister
    {
        public Database OraConnection { get; set; }

        public DataTable LedgerRegister(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                        string FromClientCode, string ToClientCode, string FromName, string ToName, string UDSClients,
                                        string BranchCode, int VoucherType, string FinancialYear, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_ledgerregister", FirmNumber, FromDate, ToDate);
            // The arguments go to AddClients in the order UDS value, names, codes, which is not
            // the order of this method's own parameters. Swapping them would filter on the wrong
            // range.
            ClientRange.AddClients(OraConnection, dbCommand, UDSClients, FromName, ToName, FromClientCode, ToClientCode);
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "invouchertype", DbType.Int32, VoucherType);
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_ledgerregister", out ErrorMessage);
        }
    }
}
