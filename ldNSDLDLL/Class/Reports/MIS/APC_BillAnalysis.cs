using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// Bill analysis: the count of bills in each band of amount for a period, and the bills of one band
    /// (the zoom). Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_BillAnalysis
    {
        public Database OraConnection { get; set; }

        public DataTable BillAnalysis(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                      string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_billanalysis", FirmNumber, FromDate, ToDate);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_billanalysis", out ErrorMessage);
        }

        public DataTable BillAnalysisZoom(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                          decimal Exceeding, decimal NotExceeding, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_billanalysiszoom", FirmNumber, FromDate, ToDate);
            OraConnection.AddInParameter(dbCommand, "inexceeding", DbType.Decimal, Exceeding);
            OraConnection.AddInParameter(dbCommand, "innotexceeding", DbType.Decimal, NotExceeding);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_billanalysiszoom", out ErrorMessage);
        }
    }
}
