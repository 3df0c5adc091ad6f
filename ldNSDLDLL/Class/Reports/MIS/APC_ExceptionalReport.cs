/*
 * Sends the criteria for exceptional transactions to dpnsdl.sp_exceptionalreport and returns its
 * output cursor as a table. The firm and period come from ReportCriteria.PeriodCommand. The amount
 * threshold, client type, branch, family range and financial year are added to the same command,
 * and the boolean choice of account date is turned into "Y" or "N".
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The exceptional transactions of a period: those above an amount, for a kind of client. Runs on
    /// OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ExceptionalReport
    {
        public Database OraConnection { get; set; }

        public DataTable ExceptionalReport(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                           bool IsAccountDate, DateTime AccountDate, string FilterCriteria, double Amount, string ClientType,
                                           string BranchCode, string FromFamilyCode, string ToFamilyCode, string FinancialYear, string FiredFrom,
                                           out string ErrorMessage)
        {
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_exceptionalreport", FirmNumber, FromDate, ToDate);
            // IsAccountDate only sets the "Y"/"N" flag, and AccountDate is sent in both cases, so
            // the procedure gets a date even when the flag is "N".
            OraConnection.AddInParameter(dbCommand, "icisaccountdate", DbType.AnsiString, IsAccountDate ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "idaccountdate", DbType.Date, AccountDate);
            OraConnection.AddInParameter(dbCommand, "icfiltercriteria", DbType.AnsiString, FilterCriteria);
            // Amount goes as a double, not a decimal, so a figure such as 0.1 reaches the
            // procedure as its nearest binary value.
            OraConnection.AddInParameter(dbCommand, "inamount", DbType.Double, Amount);
            OraConnection.AddInParameter(dbCommand, "icclienttype", DbType.AnsiString, ClientType);
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icfromfamilycode", DbType.AnsiString, FromFamilyCode);
            OraConnection.AddInParameter(dbCommand, "ictofamilycode", DbType.AnsiString, ToFamilyCode);
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_exceptionalreport", out ErrorMessage);
        }
    }
}
