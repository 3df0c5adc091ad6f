using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// Remat ageing analysis: the remat requests of a period in one state, by RTA/ISIN code or name,
    /// optionally those pending some days, valued or not.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_RematAgeingAnalysis
    {
        public enum RematRequestType
        {
            Rejection
        }

        public Database OraConnection { get; set; }

        public DataTable RematAgeingAnalysis(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                             RematRequestType RequestType, int PreviousDays, string FromCode, string ToCode, string FromName, string ToName,
                                             string FiredFrom, ref string ErrorMessage, bool CheckValuation)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_rematageinganalysis");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            OraConnection.AddInParameter(dbCommand, "icrequesttype", DbType.AnsiString, RequestType.ToString());
            OraConnection.AddInParameter(dbCommand, "inpreviousdays", DbType.Int32, PreviousDays);
            OraConnection.AddInParameter(dbCommand, "icfromcode", DbType.AnsiString, FromCode);
            OraConnection.AddInParameter(dbCommand, "ictocode", DbType.AnsiString, ToCode);
            OraConnection.AddInParameter(dbCommand, "icfromname", DbType.AnsiString, FromName);
            OraConnection.AddInParameter(dbCommand, "ictoname", DbType.AnsiString, ToName);
            OraConnection.AddInParameter(dbCommand, "icchkvaluation", DbType.AnsiString, CheckValuation ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_rematageinganalysis", out ErrorMessage);
        }
    }
}
