using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The PMLA report: the clients whose transactions of a period are out of line with their income. Runs
    /// on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_PMLAReportIncomeValueTransactions
    {
        public Database OraConnection { get; set; }

        public DataTable PMLAReportIncomeValueTransactions(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate,
                                                           DateTime ToDate, string BranchCode, string GroupCode, string FromFamilyCode,
                                                           string ToFamilyCode, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_pmlaincomevaluetransactions", FirmNumber, FromDate, ToDate);
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icgroupcode", DbType.AnsiString, GroupCode);
            OraConnection.AddInParameter(dbCommand, "icfromfamilycode", DbType.AnsiString, FromFamilyCode);
            OraConnection.AddInParameter(dbCommand, "ictofamilycode", DbType.AnsiString, ToFamilyCode);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_pmlareportincomevaluetransactions", out ErrorMessage);
        }
    }
}
