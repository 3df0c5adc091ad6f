/*
 * Three report queries share the database in OraConnection, each building a stored-procedure call
 * parameter by parameter and running it. ClientWiseHolding fills the holding statement and keeps
 * its message in ClientWiseHolding_ErrorMessage instead of returning it. The no-holding and
 * client-list methods hand their message back through a ref parameter and return a single table.
 * The client-range parameters come from ClientRange helpers: the full statement set for the
 * holding, families and clients separately for the no-holding list, and families alone for the
 * client list.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The client-wise holding statement: the holding of the clients chosen on a date, valued at the closing rates of a date
    /// when one is given; the clients with neither holding nor transactions in a period; and the clients a statement covers.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ClientWiseHolding
    {
        /// <summary>
        /// Database used by all three methods to build and run their commands; it must be set
        /// before any of them is called.
        /// </summary>
        public Database OraConnection { get; set; }

        /// <summary>
        /// Message of the latest ClientWiseHolding call; only that method assigns it, and the other
        /// two methods leave it untouched.
        /// </summary>
        public string ClientWiseHolding_ErrorMessage { get; private set; }

        public DataSet ClientWiseHolding(string LoginName, string Password, string DataString, DateTime HoldingDate, DateTime MarketRateDate,
                                         bool IsMarketRate, bool EntireClient, string BranchCode, string FromFamilyCode, string ToFamilyCode,
                                         string GroupCode, string UDSClients, string FromName, string ToName, string FromClientCode,
                                         string ToClientCode, int FirmNumber, int SortOrder, string FinancialYear, string FiredFrom, bool IsLedgerBalance,
                                         bool NoHolding, string ReportFormat, bool IsPrinterFriendly, bool IsBounceEmail, DateTime BounceEmailFromDate,
                                         DateTime BounceEmailToDate)
        {
            // The procedure's parameters are added in sequence: firm, holding date, market-rate
            // date and its flag, then the client range, the print options and the bounce window.
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_clientwiseholding");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idholdingdate", DbType.Date, HoldingDate);
            OraConnection.AddInParameter(dbCommand, "idmarketratedate", DbType.Date, MarketRateDate);
            OraConnection.AddInParameter(dbCommand, "icmarketrate", DbType.AnsiString, OraTables.Flag(IsMarketRate));
            // One call adds the whole client selection, including the entire-client switch,
            // branch, family, group, UDS and name/code ranges. It also adds the sort order,
            // financial year and FiredFrom, so those are not added separately here.
            ClientRange.AddStatement(OraConnection, dbCommand, EntireClient, BranchCode, FromFamilyCode, ToFamilyCode, GroupCode, UDSClients, FromName,
                                     ToName, FromClientCode, ToClientCode, SortOrder, FinancialYear, FiredFrom);
            OraConnection.AddInParameter(dbCommand, "icledgerbalance", DbType.AnsiString, OraTables.Flag(IsLedgerBalance));
            OraConnection.AddInParameter(dbCommand, "icnoholding", DbType.AnsiString, OraTables.Flag(NoHolding));
            OraConnection.AddInParameter(dbCommand, "icreportformat", DbType.AnsiString, ReportFormat);
            OraConnection.AddInParameter(dbCommand, "icprinterfriendly", DbType.AnsiString, OraTables.Flag(IsPrinterFriendly));
            // BounceEmail.Add puts the bounce switch and its from/to dates on the command, the
            // same way the no-holding query does.
            BounceEmail.Add(OraConnection, dbCommand, IsBounceEmail, BounceEmailFromDate, BounceEmailToDate);
            string vMessage;
            // This query runs through OraTables rather than OraProcedure, and names the one result
            // table clientholding.
            DataSet ds = OraTables.ExecuteDataSet(OraConnection, dbCommand, out vMessage, "clientholding");
            ClientWiseHolding_ErrorMessage = vMessage;
            return ds;
        }

        /// <summary>
        /// Lists the clients of the range with neither holding nor transactions, using a
        /// transaction period, a holding date and an optional closing-rate date. There is no
        /// entire-client switch here, so the range always comes from the branch, family, group,
        /// UDS, name and code values given.
        /// </summary>
        public DataTable ClientWiseNoHolding_NoTransaction_WithoutDematShare(string LoginName, string Password, string DataString, DateTime TransFromDate,
                                                                            DateTime TransToDate, DateTime HoldingDate, DateTime ClosingRateDate,
                                                                            bool IsClosingRate, string BranchCode, string FromFamilyCode,
                                                                            string ToFamilyCode, string GroupCode, string UDSClients, string FromName,
                                                                            string ToName, string FromClientCode, string ToClientCode, int FirmNumber,
                                                                            long SortOrder, string FinancialYear, string FiredFrom, bool IsLedgerBalance,
                                                                            string ReportFormat, bool IsBounceEmail, DateTime BounceEmailFromDate,
                                                                            DateTime BounceEmailToDate, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_clientnoholdingnotransaction");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idtransfromdate", DbType.Date, TransFromDate);
            OraConnection.AddInParameter(dbCommand, "idtranstodate", DbType.Date, TransToDate);
            OraConnection.AddInParameter(dbCommand, "idholdingdate", DbType.Date, HoldingDate);
            OraConnection.AddInParameter(dbCommand, "idclosingratedate", DbType.Date, ClosingRateDate);
            OraConnection.AddInParameter(dbCommand, "icclosingrate", DbType.AnsiString, OraTables.Flag(IsClosingRate));
            // Families and clients are added by two ClientRange calls instead of AddStatement, so
            // the sort order, year and FiredFrom are added by hand below.
            ClientRange.AddFamilies(OraConnection, dbCommand, BranchCode, FromFamilyCode, ToFamilyCode, GroupCode);
            ClientRange.AddClients(OraConnection, dbCommand, UDSClients, FromName, ToName, FromClientCode, ToClientCode);
            // SortOrder is a long here and is sent as Int64, whereas the two other methods take an
            // int and send Int32.
            OraConnection.AddInParameter(dbCommand, "insortorder", DbType.Int64, SortOrder);
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            OraConnection.AddInParameter(dbCommand, "icledgerbalance", DbType.AnsiString, OraTables.Flag(IsLedgerBalance));
            OraConnection.AddInParameter(dbCommand, "icreportformat", DbType.AnsiString, ReportFormat);
            BounceEmail.Add(OraConnection, dbCommand, IsBounceEmail, BounceEmailFromDate, BounceEmailToDate);
            // The ref ErrorMessage is passed on as out, so the caller's value is always
            // overwritten.
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_clientnoholdingnotransaction", out ErrorMessage);
        }

        /// <summary>
        /// Lists the clients a holding statement covers on a holding date, chosen by branch, family
        /// range and group only, with no name or code range.
        /// </summary>
        public DataTable ClientDetails(string LoginName, string Password, string DataString, DateTime HoldingDate, string BranchCode, string FromFamilyCode,
                                       string ToFamilyCode, string GroupCode, int FirmNumber, int SortOrder, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_clientwiseholdingclients");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idholdingdate", DbType.Date, HoldingDate);
            ClientRange.AddFamilies(OraConnection, dbCommand, BranchCode, FromFamilyCode, ToFamilyCode, GroupCode);
            // Sort order goes as Int32, added after the family parameters and before FiredFrom.
            OraConnection.AddInParameter(dbCommand, "insortorder", DbType.Int32, SortOrder);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_clientwiseholdingclients", out ErrorMessage);
        }
    }
}
