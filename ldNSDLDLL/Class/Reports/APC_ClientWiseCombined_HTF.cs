/*
 * Builds the call to dpnsdl.sp_clientwisecombined_htf from three part switches, a transaction
 * period, a finance period and a balance condition. It also takes the client range, the unbilled
 * and bounce choices, and the report type. It runs the call on OraConnection and reads three
 * cursors into one DataSet: holding, transaction and finance.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The clients' holding, transactions and finance in one report: each part only if asked, the finance part
    /// limited by a condition on the balance. Runs on OraConnection, the caller's session; a failure comes back in
    /// the message.
    /// </summary>
    public class APC_ClientWiseCombined_HTF
    {
        public Database OraConnection { get; set; }

        /// <summary>
        /// ErrorMessage is out here, unlike the ref of the other reports, so callers need not
        /// initialise it before the call.
        /// </summary>
        public DataSet ClientWiseCombined_HTF(string LoginName, string Password, string DataString, int FirmNumber, bool IsHolding, bool IsTransaction,
                                              bool IsFinance, bool IsNSDL, DateTime TransactionFromDate, DateTime TransactionToDate, DateTime FromDate,
                                              DateTime ToDate, int FinancialDrCr, string FinancialCondition, decimal FinancialValue, string FinancialYear,
                                              string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode, string UDSClients,
                                              string FromName, string ToName, string FromClientCode, string ToClientCode, bool UnBilledClient,
                                              bool IsBounce, DateTime BounceFromDate, DateTime BounceToDate, string ReportType, string FiredFrom,
                                              out string ErrorMessage)
        {
            // The balance condition travels as three values: FinancialDrCr as an int,
            // FinancialCondition as text and FinancialValue as a decimal. Like every other
            // parameter, each is given as a name followed by its value. Two separate periods are
            // sent, transfromdate/transtodate and fromdate/todate, so swapping them changes which
            // part is limited by which dates.
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_clientwisecombined_htf",
                "infirmnumber", FirmNumber, "icisholding", IsHolding, "icistransaction", IsTransaction, "icisfinance", IsFinance,
                "icisnsdl", IsNSDL, "idtransfromdate", TransactionFromDate, "idtranstodate", TransactionToDate,
                "idfromdate", FromDate, "idtodate", ToDate, "infinancialdrcr", FinancialDrCr, "icfinancialcondition", FinancialCondition,
                "infinancialvalue", FinancialValue, "icfinancialyear", FinancialYear, "icbranchcode", BranchCode,
                "icfromfamilycode", FromFamilyCode, "ictofamilycode", ToFamilyCode, "icgroupcode", GroupCode, "icudsclients", UDSClients,
                "icfromname", FromName, "ictoname", ToName, "icfromclientcode", FromClientCode, "ictoclientcode", ToClientCode,
                "icunbilledclient", UnBilledClient, "icisbounce", IsBounce, "idbouncefromdate", BounceFromDate,
                "idbouncetodate", BounceToDate, "icreporttype", ReportType, "icfiredfrom", FiredFrom);
            // The three cursor names are listed holding, transaction, finance; the DataSet is
            // filled from these names in the order given.
            return OraProcedure.ExecuteDataSet(OraConnection, dbCommand, out ErrorMessage,
                                               "cur_out_holding", "cur_out_transaction", "cur_out_finance");
        }
    }
}
