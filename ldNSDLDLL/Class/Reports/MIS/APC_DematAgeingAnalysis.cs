using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// Demat ageing analysis: the demat requests of a period in one state, by RTA/ISIN/DRN code or name,
    /// DRN and ISIN ranges, optionally those pending some days as on a date, valued or not.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_DematAgeingAnalysis
    {
        public enum DematRequestType
        {
            PENDING,
            CONFIRMED,
            REJECTED,
            ALL
        }

        public Database OraConnection { get; set; }

        public DataTable DematAgeingAnalysis(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                             DematRequestType RequestType, int PreviousDays, string FromCode, string ToCode, string FromName, string ToName,
                                             string FromDRNNo, string ToDRNNo, string FromISIN, string ToISIN, string FiredFrom, ref string ErrorMessage,
                                             DateTime? PeriodDate = null, bool CheckValuation = false)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_dematageinganalysis");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            OraConnection.AddInParameter(dbCommand, "icrequesttype", DbType.AnsiString, RequestType.ToString());
            OraConnection.AddInParameter(dbCommand, "inpreviousdays", DbType.Int32, PreviousDays);
            OraConnection.AddInParameter(dbCommand, "icfromcode", DbType.AnsiString, FromCode);
            OraConnection.AddInParameter(dbCommand, "ictocode", DbType.AnsiString, ToCode);
            OraConnection.AddInParameter(dbCommand, "icfromname", DbType.AnsiString, FromName);
            OraConnection.AddInParameter(dbCommand, "ictoname", DbType.AnsiString, ToName);
            OraConnection.AddInParameter(dbCommand, "icfromdrnno", DbType.AnsiString, FromDRNNo);
            OraConnection.AddInParameter(dbCommand, "ictodrnno", DbType.AnsiString, ToDRNNo);
            OraConnection.AddInParameter(dbCommand, "icfromisin", DbType.AnsiString, FromISIN);
            OraConnection.AddInParameter(dbCommand, "ictoisin", DbType.AnsiString, ToISIN);
            OraConnection.AddInParameter(dbCommand, "idperioddate", DbType.Date, PeriodDate);
            OraConnection.AddInParameter(dbCommand, "icchkvaluation", DbType.AnsiString, CheckValuation ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_dematageinganalysis", out ErrorMessage);
        }
    }
}
