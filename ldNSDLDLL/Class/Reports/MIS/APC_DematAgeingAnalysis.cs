using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// Demat ageing analysis: the demat requests of a period in a given state, with the days they are
    /// pending, limited by RTA, ISIN and DRN ranges. Runs on OraConnection, the caller's session; a
    /// failure comes back in the message.
    /// </summary>
    public class APC_DematAgeingAnalysis
    {
        public enum DematRequestType
        {
            RejectedDemat
        }

        public Database OraConnection { get; set; }

        public DataTable DematAgeingAnalysis(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                             DematRequestType RequestType, int PreviousDays, string FromRtaCode, string ToRtaCode, string FromRtaName,
                                             string ToRtaName, string FromDRNNumber, string ToDRNNumber, string FromISINCode, string ToISINCode,
                                             string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_dematageinganalysis");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            OraConnection.AddInParameter(dbCommand, "icrequesttype", DbType.AnsiString, RequestType.ToString());
            OraConnection.AddInParameter(dbCommand, "inpreviousdays", DbType.Int32, PreviousDays);
            OraConnection.AddInParameter(dbCommand, "icfromrtacode", DbType.AnsiString, FromRtaCode);
            OraConnection.AddInParameter(dbCommand, "ictortacode", DbType.AnsiString, ToRtaCode);
            OraConnection.AddInParameter(dbCommand, "icfromrtaname", DbType.AnsiString, FromRtaName);
            OraConnection.AddInParameter(dbCommand, "ictortaname", DbType.AnsiString, ToRtaName);
            OraConnection.AddInParameter(dbCommand, "icfromdrnnumber", DbType.AnsiString, FromDRNNumber);
            OraConnection.AddInParameter(dbCommand, "ictodrnnumber", DbType.AnsiString, ToDRNNumber);
            OraConnection.AddInParameter(dbCommand, "icfromisincode", DbType.AnsiString, FromISINCode);
            OraConnection.AddInParameter(dbCommand, "ictoisincode", DbType.AnsiString, ToISINCode);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_dematageinganalysis", out ErrorMessage);
        }
    }
}
