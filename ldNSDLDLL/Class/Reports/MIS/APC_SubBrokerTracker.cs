/*
 * Three drill-down levels of one report, each run by its own procedure: the family-level tracker,
 * the zoom on one client, and the zoom on one counter account of that client. Every method starts
 * from ReportCriteria.PeriodCommand, so the firm and period parameters are the same at each level.
 * It then adds its own filters, then icfiredfrom, and reads a cursor named cur_out_ plus the
 * procedure name without its sp_ prefix. The class holds no state but OraConnection, which must be
 * set before any call.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The sub-brokers' trading: by family, by client (the zoom) and by counter account (the inner zoom).
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_SubBrokerTracker
    {
        public Database OraConnection { get; set; }

        public DataTable SubBrokerTracker(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                          string BranchCode, string FromFamilyName, string ToFamilyName, string FromFamilyCode, string ToFamilyCode,
                                          string UDSClients, string FiredFrom, ref string ErrorMessage)
        {
            // The branch, the family name range, the family code range and the UDS client list are
            // added after the period, each as AnsiString, in that order.
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_subbrokertracker", FirmNumber, FromDate, ToDate);
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icfromfamilyname", DbType.AnsiString, FromFamilyName);
            OraConnection.AddInParameter(dbCommand, "ictofamilyname", DbType.AnsiString, ToFamilyName);
            OraConnection.AddInParameter(dbCommand, "icfromfamilycode", DbType.AnsiString, FromFamilyCode);
            OraConnection.AddInParameter(dbCommand, "ictofamilycode", DbType.AnsiString, ToFamilyCode);
            OraConnection.AddInParameter(dbCommand, "icudsclients", DbType.AnsiString, UDSClients);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_subbrokertracker", out ErrorMessage);
        }

        public DataTable SubBrokerTrackerZoom(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate,
                                              DateTime ToDate, string ClientID, string FiredFrom, ref string ErrorMessage)
        {
            // Only ClientID is added to the period criteria, so the zoom covers one client over
            // the firm and dates given.
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_subbrokertrackerzoom", FirmNumber, FromDate, ToDate);
            OraConnection.AddInParameter(dbCommand, "icclientid", DbType.AnsiString, ClientID);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_subbrokertrackerzoom", out ErrorMessage);
        }

        public DataTable SubBrokerTrackerCounterIdZoom(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate,
                                                       DateTime ToDate, string ClientID, string CounterDPID, string CounterClientID, string DrCr,
                                                       string FiredFrom, ref string ErrorMessage)
        {
            // The inner zoom keeps ClientID and adds the counterparty's DP ID, its client ID and
            // the DrCr side, so one call covers one counter account in one direction.
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_subbrokertrackercounteridzoom", FirmNumber, FromDate, ToDate);
            OraConnection.AddInParameter(dbCommand, "icclientid", DbType.AnsiString, ClientID);
            OraConnection.AddInParameter(dbCommand, "iccounterdpid", DbType.AnsiString, CounterDPID);
            OraConnection.AddInParameter(dbCommand, "iccounterclientid", DbType.AnsiString, CounterClientID);
            OraConnection.AddInParameter(dbCommand, "icdrcr", DbType.AnsiString, DrCr);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_subbrokertrackercounteridzoom", out ErrorMessage);
        }
    }
}
