using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The register of the powers of attorney of the clients. Runs on OraConnection, the caller's session;
    /// a failure comes back in the message.
    /// </summary>
    public class APC_POARegister
    {
        public Database OraConnection { get; set; }

        public DataTable POARegister(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                     string FromClientCode, string ToClientCode, string FromName, string ToName, string UDSClients, string FiredFrom,
                                     ref string ErrorMessage)
        {
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_poaregister", FirmNumber, FromDate, ToDate);
            ClientRange.AddClients(OraConnection, dbCommand, UDSClients, FromName, ToName, FromClientCode, ToClientCode);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_poaregister", out ErrorMessage);
        }
    }
}
