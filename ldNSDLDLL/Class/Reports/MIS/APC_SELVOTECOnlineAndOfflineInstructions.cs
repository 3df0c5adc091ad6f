/*
 * Builds one stored-procedure call from ReportCriteria.PeriodCommand's firm and period parameters
 * plus four text filters, then reads the result from one cursor through OraProcedure.ExecuteTable.
 * ErrorMessage is an out parameter here, so callers need not set it before the call.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The SELVOTEC instructions of a period, online or offline, in a status. Runs on OraConnection, the
    /// caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_SELVOTECOnlineAndOfflineInstructions
    {
        public Database OraConnection { get; set; }

        public DataTable SELVOTECOnlineAndOfflineInstructions(string LoginName, string Password, string DataString, int FirmNumber,
                                                              DateTime FromDate, DateTime ToDate, string OnlineOffline, string Status,
                                                              string InstructionType, string FiredFrom, out string ErrorMessage)
        {
            // PeriodCommand adds the firm number and both dates first. The four filters follow
            // them, with icfiredfrom added last, as in the other reports built on PeriodCommand
            // here.
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_selvotecinstructions", FirmNumber, FromDate, ToDate);
            OraConnection.AddInParameter(dbCommand, "iconlineoffline", DbType.AnsiString, OnlineOffline);
            OraConnection.AddInParameter(dbCommand, "icstatus", DbType.AnsiString, Status);
            OraConnection.AddInParameter(dbCommand, "icinstructiontype", DbType.AnsiString, InstructionType);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_selvoteconlineandofflineinstructions", out ErrorMessage);
        }
    }
}
