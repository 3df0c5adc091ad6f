using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The accounts without a transaction in a period. Runs on OraConnection, the caller's session; a
    /// failure comes back in the message.
    /// </summary>
    public class APC_DormantAccountsReports
    {
        public Database OraConnection { get; set; }

        public DataTable DormantAccountsReports(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate,
                                                DateTime ToDate, string BranchCode, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_dormantaccountsreports", FirmNumber, FromDate, ToDate);
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_dormantaccountsreports", out ErrorMessage);
        }
    }
}
