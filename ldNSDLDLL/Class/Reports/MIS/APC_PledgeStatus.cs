using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The pledges of a period in a status. Runs on OraConnection, the caller's session; a failure comes
    /// back in the message.
    /// </summary>
    public class APC_PledgeStatus
    {
        public Database OraConnection { get; set; }

        public DataTable PledgeStatus(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                      string Status, string DPID, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_pledgestatus", FirmNumber, FromDate, ToDate);
            OraConnection.AddInParameter(dbCommand, "icstatus", DbType.AnsiString, Status);
            OraConnection.AddInParameter(dbCommand, "icdpid", DbType.AnsiString, DPID);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_pledgestatus", out ErrorMessage);
        }
    }
}
