/*
 * Lists and maintains a firm's voucher series for one financial year through two stored procedures
 * on OraConnection. Both methods build their own commands. The list adds the financial year beside
 * the firm number and FiredFrom and is read by OraProcedure.ExecuteTable, while AddEditDelete
 * binds every field of a series and runs OraProcedure.ExecuteNonQuery. The financial year goes to
 * both procedures.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The voucher series of a financial year: the list, and a series added, edited or deleted.
    /// Runs on OraConnection.
    /// </summary>
    public class APC_VoucherSeries
    {
        public Database OraConnection { get; set; }

        public DataTable VoucherSeries(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, string FinancialYear, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_voucherseries");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            // FiredFrom comes before FinancialYear here, both in the signature and among the
            // parameters, which is the reverse of the holiday master's list; callers passing them
            // by position must keep that order.
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            // ErrorMessage goes on as an out argument, so any earlier text the caller had in it is
            // always replaced.
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_voucherseries", out ErrorMessage);
        }

        /// <summary>
        /// SeriesDate comes as dd/MM/yyyy.
        /// </summary>
        public string AddEditDelete(string LoginName, string Password, string DataString, int FirmNumber, string FinancialYear, string Action,
                                    string SeriesCode, string SeriesDescription, string BranchCode, string SeriesTag, string SeriesType,
                                    string SeriesMonth, string SeriesDate, long LastSeriesNo, int Correlate, string BankCode, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_voucherseriesaddeditdelete");
            // Action goes as imuact unchecked; FinancialYear comes before it in the signature but
            // after it among the parameters.
            OraConnection.AddInParameter(dbCommand, "imuact", DbType.AnsiString, Action);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            OraConnection.AddInParameter(dbCommand, "icseriescode", DbType.AnsiString, SeriesCode);
            OraConnection.AddInParameter(dbCommand, "icseriesdescription", DbType.AnsiString, SeriesDescription);
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icseriestag", DbType.AnsiString, SeriesTag);
            OraConnection.AddInParameter(dbCommand, "icseriestype", DbType.AnsiString, SeriesType);
            OraConnection.AddInParameter(dbCommand, "icseriesmonth", DbType.AnsiString, SeriesMonth);
            // SeriesDate is passed as text without parsing, so a date in another order reaches the
            // procedure unchanged.
            OraConnection.AddInParameter(dbCommand, "icseriesdate", DbType.AnsiString, SeriesDate);
            // LastSeriesNo is a long sent as Int64, so numbers past the Int32 limit of 2147483647
            // still fit; for example, 3000000000 is carried as given.
            OraConnection.AddInParameter(dbCommand, "inlastseriesno", DbType.Int64, LastSeriesNo);
            OraConnection.AddInParameter(dbCommand, "incorrelate", DbType.Int32, Correlate);
            OraConnection.AddInParameter(dbCommand, "icbankcode", DbType.AnsiString, BankCode);
            return ErrorMessage = OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
        }
    }
}
