using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The charges of the clients for a period, split by kind. Runs on OraConnection, the caller's session;
    /// a failure comes back in the message.
    /// </summary>
    public class APC_ClientChargesBifurcation
    {
        public Database OraConnection { get; set; }

        public DataTable ClientChargesBifurcation(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate,
                                                  DateTime ToDate, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_clientchargesbifurcation", FirmNumber, FromDate, ToDate);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_clientchargesbifurcation", out ErrorMessage);
        }
    }
}
