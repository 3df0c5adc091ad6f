using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The instructions of a period by the state of their maker / checker verification. Runs on
    /// OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_MakerCheckerReport
    {
        // The dal parses both enums from the form's criteria by name; no code of the layer names a value.
        public enum InstructionType
        {
            ALL,
            DELIVERY,
            PLEDGE,
            DEMAT,
            REMAT
        }

        public enum AccountStatus
        {
            ALL,
            PENDING,
            VERIFIED,
            REJECTED
        }

        public Database OraConnection { get; set; }

        public DataTable MakerCheckerReport(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                            DateTime ClosingDate, InstructionType Instruction, AccountStatus Status, string FiredFrom,
                                            out string ErrorMessage)
        {
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_makercheckerreport", FirmNumber, FromDate, ToDate);
            OraConnection.AddInParameter(dbCommand, "idclosingdate", DbType.Date, ClosingDate);
            OraConnection.AddInParameter(dbCommand, "icinstruction", DbType.AnsiString, Instruction.ToString());
            OraConnection.AddInParameter(dbCommand, "icstatus", DbType.AnsiString, Status.ToString());
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_makercheckerreport", out ErrorMessage);
        }
    }
}
