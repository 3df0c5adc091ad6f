/*
 * Builds a call to the stored procedure dpnsdl.sp_dematageinganalysis from the report's criteria
 * and returns the table read from its output cursor. Each criterion becomes one named in-parameter
 * on a command made from OraConnection, so OraConnection must be set before the call. The request
 * type and the valuation flag are turned into text first, and every other value goes through as
 * given.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// Demat requests by state and age: pending, confirmed, rejected and the rest, with their valuation if
    /// asked. Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_DematAgeingAnalysis
    {
        /// <summary>
        /// Each value reaches the procedure as its name through ToString, so renaming a member
        /// changes the text that is sent. For example, PENDING is sent as "PENDING", and None, the
        /// enum's default, is sent as "None".
        /// </summary>
        public enum DematRequestType
        {
            None,
            Verificaion,
            Confirmation,
            Disposal,
            PENDING,
            CONFIRMED,
            REJECTED,
            RejectedDemat,
            ALL
        }

        public Database OraConnection { get; set; }

        public DataTable DematAgeingAnalysis(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate,
                                             DateTime ToDate, DematRequestType RequestType, int PreviousDays, string FromRtaIsinDrnCode,
                                             string ToRtaIsinDrnCode, string FromRtaIsinName, string ToRtaIsinName, string FromDRNNo, string ToDRNNo,
                                             string FromISINNo, string ToISINNo, string FiredFrom, ref string ErrorMessage,
                                             DateTime? PeriodDate = null, bool CheckValuation = false)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_dematageinganalysis");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            OraConnection.AddInParameter(dbCommand, "icrequesttype", DbType.AnsiString, RequestType.ToString());
            OraConnection.AddInParameter(dbCommand, "inpreviousdays", DbType.Int32, PreviousDays);
            OraConnection.AddInParameter(dbCommand, "icfromrtaisindrncode", DbType.AnsiString, FromRtaIsinDrnCode);
            OraConnection.AddInParameter(dbCommand, "ictortaisindrncode", DbType.AnsiString, ToRtaIsinDrnCode);
            OraConnection.AddInParameter(dbCommand, "icfromrtaisinname", DbType.AnsiString, FromRtaIsinName);
            OraConnection.AddInParameter(dbCommand, "ictortaisinname", DbType.AnsiString, ToRtaIsinName);
            OraConnection.AddInParameter(dbCommand, "icfromdrnno", DbType.AnsiString, FromDRNNo);
            OraConnection.AddInParameter(dbCommand, "ictodrnno", DbType.AnsiString, ToDRNNo);
            OraConnection.AddInParameter(dbCommand, "icfromisinno", DbType.AnsiString, FromISINNo);
            OraConnection.AddInParameter(dbCommand, "ictoisinno", DbType.AnsiString, ToISINNo);
            // PeriodDate defaults to null when the caller leaves it out, and it is passed on
            // unchanged.
            OraConnection.AddInParameter(dbCommand, "idperioddate", DbType.Date, PeriodDate);
            // The procedure takes the flag as text: true is sent as "Y", and false, the default,
            // as "N".
            OraConnection.AddInParameter(dbCommand, "iccheckvaluation", DbType.AnsiString, CheckValuation ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            // ErrorMessage is a ref parameter but is handed on as out, so whatever the caller put
            // in it is replaced by what ExecuteTable assigns.
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_dematageinganalysis", out ErrorMessage);
        }
    }
}
