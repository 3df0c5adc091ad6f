using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The service tax register of a period, in summary or in detail. Runs on OraConnection, the caller's
    /// session; a failure comes back in the message.
    /// </summary>
    public class APC_ServiceTaxRegister
    {
        public enum STRegisterOption
        {
            Summary,
            Details,
            All
        }

        public Database OraConnection { get; set; }

        public DataTable ServiceTaxRegister(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                            STRegisterOption RegisterOption, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_servicetaxregister", FirmNumber, FromDate, ToDate);
            OraConnection.AddInParameter(dbCommand, "icregisteroption", DbType.AnsiString, RegisterOption.ToString());
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_servicetaxregister", out ErrorMessage);
        }
    }
}
