using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The voucher series master of a financial year, by account code or name range or UDS list.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_VoucherSeriesMaster
    {
        public Database OraConnection { get; set; }

        public DataTable VoucherSeriesMaster(string LoginName, string Password, string DataString, int FirmNumber,
                                             string FromClientCode, string ToClientCode, string FromClientName, string ToClientName,
                                             string UDSClients, string FinancialYear, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_voucherseriesmaster");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            ClientRange.AddClients(OraConnection, dbCommand, UDSClients, FromClientName, ToClientName, FromClientCode, ToClientCode);
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_voucherseriesmaster", out ErrorMessage);
        }
    }
}
