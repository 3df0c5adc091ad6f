using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The voucher series of a financial year. Runs on OraConnection.
    /// </summary>
    public class APC_VoucherSeries
    {
        public Database OraConnection { get; set; }

        public DataTable VoucherSeries(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, string FinancialYear, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_voucherseries");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_voucherseries", out ErrorMessage);
        }
    }
}
