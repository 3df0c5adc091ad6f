/*
 * Two queries on the database in OraConnection. ClientWiseTransaction returns the transactions of
 * a client range for a period, shaped by format and filter switches and the bounce-email window.
 * ClientDetails lists the clients that statement covers, chosen by branch, family and group. Both
 * return their message through a ref parameter and build their stored-procedure commands parameter
 * by parameter.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The client-wise transaction statement: the transactions of the clients chosen for a period, and the clients it covers.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ClientWiseTransaction
    {
        /// <summary>
        /// Database both methods use to build and run their commands; set it before calling either.
        /// </summary>
        public Database OraConnection { get; set; }

        public DataSet ClientWiseTransaction(string LoginName, string Password, string DataString, DateTime FromDate, DateTime ToDate, bool EntireClient,
                                             string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode, string UDSClients,
                                             string FromName, string ToName, string FromClientCode, string ToClientCode, int FirmNumber, int SortOrder,
                                             string FinancialYear, string FiredFrom, bool IsLedgerBalance, bool IsUnBilledClient, bool IsAllHolding,
                                             bool IsSELVOTECFormat, bool IsOmitClient, string ReportFormat, string ISINCode, bool IsBounceEmail,
                                             DateTime BounceEmailFromDate, DateTime BounceEmailToDate, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_clientwisetransaction");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            // AddStatement supplies the client selection, sort order, financial year and FiredFrom
            // together, so none of those appear among the later parameters.
            ClientRange.AddStatement(OraConnection, dbCommand, EntireClient, BranchCode, FromFamilyCode, ToFamilyCode, GroupCode, UDSClients, FromName,
                                     ToName, FromClientCode, ToClientCode, SortOrder, FinancialYear, FiredFrom);
            // Each switch is turned into text by OraTables.Flag before it is sent as AnsiString.
            OraConnection.AddInParameter(dbCommand, "icledgerbalance", DbType.AnsiString, OraTables.Flag(IsLedgerBalance));
            OraConnection.AddInParameter(dbCommand, "icunbilledclient", DbType.AnsiString, OraTables.Flag(IsUnBilledClient));
            OraConnection.AddInParameter(dbCommand, "icallholding", DbType.AnsiString, OraTables.Flag(IsAllHolding));
            OraConnection.AddInParameter(dbCommand, "icselvotecformat", DbType.AnsiString, OraTables.Flag(IsSELVOTECFormat));
            OraConnection.AddInParameter(dbCommand, "icomitclient", DbType.AnsiString, OraTables.Flag(IsOmitClient));
            OraConnection.AddInParameter(dbCommand, "icreportformat", DbType.AnsiString, ReportFormat);
            // ISINCode is sent as given, as text, with no check here for null or empty.
            OraConnection.AddInParameter(dbCommand, "icisincode", DbType.AnsiString, ISINCode);
            // The bounce switch and its date window are added by BounceEmail.Add, as in the
            // holding reports.
            BounceEmail.Add(OraConnection, dbCommand, IsBounceEmail, BounceEmailFromDate, BounceEmailToDate);
            // The ref ErrorMessage is handed on as out, so it is always overwritten; the result is
            // a DataSet read from one cursor.
            return OraProcedure.ExecuteDataSet(OraConnection, dbCommand, out ErrorMessage, "cur_out_clientwisetransaction");
        }

        public DataTable ClientDetails(string LoginName, string Password, string DataString, DateTime FromDate, DateTime ToDate, string BranchCode,
                                       string FromFamilyCode, string ToFamilyCode, string GroupCode, bool IsAllHolding, int FirmNumber, int SortOrder,
                                       string FiredFrom, ref string ErrorMessage)
        {
            // The client list takes the same period as the statement plus the all-holding flag, so
            // it can match the statement it goes with.
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_clientwisetransactionclients");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            ClientRange.AddFamilies(OraConnection, dbCommand, BranchCode, FromFamilyCode, ToFamilyCode, GroupCode);
            OraConnection.AddInParameter(dbCommand, "icallholding", DbType.AnsiString, OraTables.Flag(IsAllHolding));
            // Sort order is sent as Int32, after the family parameters and the all-holding flag.
            OraConnection.AddInParameter(dbCommand, "insortorder", DbType.Int32, SortOrder);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            // The ref ErrorMessage is passed on as out, so it always receives ExecuteTable's
            // message.
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_clientwisetransactionclients", out ErrorMessage);
        }
    }
}
