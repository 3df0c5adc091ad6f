/*
 * Builds the call to dpnsdl.sp_rematageinganalysis from the request state, the period, a day
 * count, the RTA/ISIN code and name ranges and the valuation flag, and returns the rows of its
 * output cursor. Unlike the demat report, the request type travels as a number. CheckValuation has
 * no default value, so every caller must pass it.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// Remat requests by state and age, with their valuation if asked. The request type goes to the
    /// procedure as its number (the remat register numbers it so). Runs on OraConnection, the caller's
    /// session; a failure comes back in the message.
    /// </summary>
    public class APC_RematAgeingAnalysis
    {
        /// <summary>
        /// The values number from zero in order: All is 0, Rejected 1, Pending 2 and Confirmed 3.
        /// Rejection shares Rejected's number, so either one sends 1. Inserting or reordering
        /// members changes the numbers that are sent.
        /// </summary>
        public enum RematRequestType
        {
            All,
            Rejected,
            Pending,
            Confirmed,
            Rejection = Rejected
        }

        public Database OraConnection { get; set; }

        public DataTable RematAgeingAnalysis(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate,
                                             DateTime ToDate, RematRequestType RequestType, int PreviousDays, string FromRtaIsinDrnCode,
                                             string ToRtaIsinDrnCode, string FromRtaIsinName, string ToRtaIsinName, string FiredFrom,
                                             ref string ErrorMessage, bool CheckValuation)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_rematageinganalysis");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            OraConnection.AddInParameter(dbCommand, "inrequesttype", DbType.Int32, (int)RequestType);
            OraConnection.AddInParameter(dbCommand, "inpreviousdays", DbType.Int32, PreviousDays);
            OraConnection.AddInParameter(dbCommand, "icfromrtaisindrncode", DbType.AnsiString, FromRtaIsinDrnCode);
            OraConnection.AddInParameter(dbCommand, "ictortaisindrncode", DbType.AnsiString, ToRtaIsinDrnCode);
            OraConnection.AddInParameter(dbCommand, "icfromrtaisinname", DbType.AnsiString, FromRtaIsinName);
            OraConnection.AddInParameter(dbCommand, "ictortaisinname", DbType.AnsiString, ToRtaIsinName);
            OraConnection.AddInParameter(dbCommand, "iccheckvaluation", DbType.AnsiString, CheckValuation ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            // As in the other reports, ExecuteTable fills the ref ErrorMessage through its out
            // argument, replacing whatever the caller passed.
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_rematageinganalysis", out ErrorMessage);
        }
    }
}
