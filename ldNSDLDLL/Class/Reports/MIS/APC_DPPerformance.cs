/*
 * Reports DP performance in two steps. DPPerformance returns the counts for a period, filtered by
 * branch, client code and name ranges and a UDS list. DPPerformanceZoom returns the detail behind
 * one count, chosen by a DPPerformanceZoomType value. Both methods build their stored procedure
 * command on OraConnection by hand, adding the firm number and the from and to dates first, and
 * both hand the command to OraProcedure.ExecuteTable for the table and the error message.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// DP performance: the count of accounts and instructions of each kind for a period, and the
    /// instructions of one kind behind a count (the zoom). Runs on OraConnection, the caller's session;
    /// the login, password and data string name that session. A failure comes back in the message.
    /// </summary>
    public class APC_DPPerformance
    {
        /// <summary>
        /// Each member's name is sent as the zoom type text exactly as spelt, ON_MERKET included,
        /// so renaming a member changes the text sent. The members' numeric values are never sent.
        /// </summary>
        public enum DPPerformanceZoomType
        {
            ACCOUNT_OPENED,
            ACCOUNT_CLOSED,
            PLEDGE,
            OFF_MARKET,
            DEMAT,
            INTER_SETTLEMENT,
            ON_MERKET,
            CLIENT_ON_MERKET,
            REMAT,
            INTER_DEPOSITORY,
            CLIENT_ON_MERKET_INTER_DP,
            INTER_DEPOSITORY_WITHIN_FIRM,
            POOL_TO_POOL
        }

        /// <summary>
        /// Must be set before either method is called; if it is null, the first call on it throws
        /// NullReferenceException.
        /// </summary>
        public Database OraConnection { get; set; }

        /// <summary>
        /// The client filters are passed as given, so an empty range or UDS list reaches the
        /// procedure unchanged.
        /// </summary>
        public DataTable DPPerformance(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                       string BranchCode, string FromClientCode, string ToClientCode, string FromClientName, string ToClientName,
                                       string UDSClients, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_dpperformance");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icfromclientcode", DbType.AnsiString, FromClientCode);
            OraConnection.AddInParameter(dbCommand, "ictoclientcode", DbType.AnsiString, ToClientCode);
            OraConnection.AddInParameter(dbCommand, "icfromclientname", DbType.AnsiString, FromClientName);
            OraConnection.AddInParameter(dbCommand, "ictoclientname", DbType.AnsiString, ToClientName);
            OraConnection.AddInParameter(dbCommand, "icudsclients", DbType.AnsiString, UDSClients);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_dpperformance", out ErrorMessage);
        }

        /// <summary>
        /// Takes none of the branch or client filters of DPPerformance; only the period and the
        /// zoom type narrow the detail.
        /// </summary>
        public DataTable DPPerformanceZoom(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                           DPPerformanceZoomType ZoomType, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_dpperformancezoom");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            // For example DPPerformanceZoomType.POOL_TO_POOL is sent as the text POOL_TO_POOL.
            OraConnection.AddInParameter(dbCommand, "iczoomtype", DbType.AnsiString, ZoomType.ToString());
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_dpperformancezoom", out ErrorMessage);
        }
    }
}
