/*
 * Two queries on the database in OraConnection. ClientWiseLedger returns the ledger entries of a
 * client range for a period and stores its message on ClientWiseLedger_ErrorMessage. ClientDetails
 * lists the clients that ledger covers, chosen by branch, family and group, and returns its
 * message through a ref parameter. Each method builds its stored-procedure command parameter by
 * parameter and runs it independently.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The client-wise ledger: the ledger entries of the clients chosen for a period, and the clients it covers.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ClientWiseLedger
    {
        /// <summary>
        /// Database both methods build and run their commands on; it must be set first.
        /// </summary>
        public Database OraConnection { get; set; }

        /// <summary>
        /// Holds the message of the latest ClientWiseLedger call only; ClientDetails reports
        /// through its own ref parameter instead and never sets this.
        /// </summary>
        public string ClientWiseLedger_ErrorMessage { get; private set; }

        public DataSet ClientWiseLedger(string LoginName, string Password, string DataString, DateTime FromDate, DateTime ToDate, bool EntireClient,
                                        string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode, string UDSClients, string FromName,
                                        string ToName, string FromClientCode, string ToClientCode, int FirmNumber, int SortOrder, string FinancialYear,
                                        string FiredFrom, bool IsScreen, string ScreenClientCode, bool IsClientWise, bool PrintSysAccount)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_clientwiseledger");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            // AddStatement adds the full client selection together with the sort order, financial
            // year and FiredFrom in one call.
            ClientRange.AddStatement(OraConnection, dbCommand, EntireClient, BranchCode, FromFamilyCode, ToFamilyCode, GroupCode, UDSClients, FromName,
                                     ToName, FromClientCode, ToClientCode, SortOrder, FinancialYear, FiredFrom);
            // Screen mode sends a flag plus one client code; both are added whatever their values,
            // alongside the client-wise and system-account flags.
            OraConnection.AddInParameter(dbCommand, "icscreen", DbType.AnsiString, OraTables.Flag(IsScreen));
            OraConnection.AddInParameter(dbCommand, "icscreenclientcode", DbType.AnsiString, ScreenClientCode);
            OraConnection.AddInParameter(dbCommand, "icclientwise", DbType.AnsiString, OraTables.Flag(IsClientWise));
            OraConnection.AddInParameter(dbCommand, "icprintsysaccount", DbType.AnsiString, OraTables.Flag(PrintSysAccount));
            string vMessage;
            // The message goes into a local first, because a property cannot be an out argument,
            // and is then copied to ClientWiseLedger_ErrorMessage.
            DataSet ds = OraProcedure.ExecuteDataSet(OraConnection, dbCommand, out vMessage, "cur_out_clientwiseledger");
            ClientWiseLedger_ErrorMessage = vMessage;
            return ds;
        }

        /// <summary>
        /// Lists the clients the ledger covers for a period. It has no sort order parameter, unlike
        /// the holding and transaction client lists, but it takes the financial year and the
        /// client-wise flag.
        /// </summary>
        public DataTable ClientDetails(string LoginName, string Password, string DataString, DateTime FromDate, DateTime ToDate, string BranchCode,
                                       string FromFamilyCode, string ToFamilyCode, string GroupCode, int FirmNumber, string FinancialYear, string FiredFrom,
                                       bool IsClientWise, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_clientwiseledgerclients");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            ClientRange.AddFamilies(OraConnection, dbCommand, BranchCode, FromFamilyCode, ToFamilyCode, GroupCode);
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            OraConnection.AddInParameter(dbCommand, "icclientwise", DbType.AnsiString, OraTables.Flag(IsClientWise));
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_clientwiseledgerclients", out ErrorMessage);
        }
    }
}
