/*
 * Produces the DP income report for a period. ReportCriteria.PeriodCommand creates the command
 * with the firm and dates, the service and five further options are appended as text, and
 * OraProcedure.ExecuteTable runs it, returning the rows and setting ErrorMessage.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The DP's income for a period, by service. Runs on OraConnection, the caller's session; a failure
    /// comes back in the message.
    /// </summary>
    public class APC_DPIncome
    {
        /// <summary>
        /// Must be assigned before DPIncomeReport is called.
        /// </summary>
        public Database OraConnection { get; set; }

        /// <summary>
        /// Every option argument is a string passed unchanged, so its format is whatever the
        /// procedure accepts; nothing here validates or converts it. ErrorMessage is an out
        /// parameter and needs no initial value.
        /// </summary>
        public DataTable DPIncomeReport(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                        string Service, string DefaultRate, string IncValue, string DownloadIncome, string RecovnDownloadIncome,
                                        string TotalIncome, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_dpincomereport", FirmNumber, FromDate, ToDate);
            OraConnection.AddInParameter(dbCommand, "icservice", DbType.AnsiString, Service);
            OraConnection.AddInParameter(dbCommand, "icdefaultrate", DbType.AnsiString, DefaultRate);
            OraConnection.AddInParameter(dbCommand, "icincvalue", DbType.AnsiString, IncValue);
            OraConnection.AddInParameter(dbCommand, "icdownloadincome", DbType.AnsiString, DownloadIncome);
            OraConnection.AddInParameter(dbCommand, "icrecovndownloadincome", DbType.AnsiString, RecovnDownloadIncome);
            OraConnection.AddInParameter(dbCommand, "ictotalincome", DbType.AnsiString, TotalIncome);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_dpincomereport", out ErrorMessage);
        }
    }
}
