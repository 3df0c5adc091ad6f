/*
 * Builds the call to dpnsdl.sp_clientglobalbill from a from/to period, the client range and a long
 * set of print switches, then runs it on OraConnection. The result is the cur_out_clientglobalbill
 * cursor as a DataSet. The class and method are spelled ClientGobalBill, while the procedure and
 * cursor are spelled global, so a search by one spelling misses the other. OraConnection must be
 * set before the call.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The clients' global bill for a period, with what the form asks it to print. Runs on OraConnection, the
    /// caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ClientGobalBill
    {
        /// <summary>
        /// The caller's database, read on every call; this class never assigns it.
        /// </summary>
        public Database OraConnection { get; set; }

        public DataSet ClientGobalBill(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                       string FinancialYear, bool EntireClient, string BranchCode, string FromFamilyCode, string ToFamilyCode,
                                       string GroupCode, string UDSClients, string FromName, string ToName, string FromClientCode, string ToClientCode,
                                       bool IsAccountingInformation, bool IsTransactionStatementCharged, bool IsTransactionStatementAll,
                                       bool IsSELVOTECFormat, bool IsPrintFinancialStatement, bool IsHoldingStatement, bool IsPrintBillSummary,
                                       string ReportType, string FiredFrom, bool IsPRIDERAFormat, bool IsAllBill, bool IsBounceEmail,
                                       DateTime BounceEmailFromDate, DateTime BounceEmailToDate, bool IsUnBilled, bool IsShowFinancialBegin,
                                       bool IsGSTBill, bool IsIncludeClosedAcc, ref string ErrorMessage)
        {
            // Every parameter travels as a name followed by its value in a single list, so the
            // order within each pair must hold. Besides the switches the bill also takes, this
            // call adds the bill summary, PRIDERA format, financial-begin, GST and closed-account
            // switches. A new switch needs both its name and its value added together.
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_clientglobalbill",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idtodate", ToDate, "icfinancialyear", FinancialYear,
                "icentireclient", EntireClient, "icbranchcode", BranchCode, "icfromfamilycode", FromFamilyCode, "ictofamilycode", ToFamilyCode,
                "icgroupcode", GroupCode, "icudsclients", UDSClients, "icfromname", FromName, "ictoname", ToName,
                "icfromclientcode", FromClientCode, "ictoclientcode", ToClientCode,
                "icisaccountinginformation", IsAccountingInformation, "icistransstatementcharged", IsTransactionStatementCharged,
                "icistransstatementall", IsTransactionStatementAll, "icisselvotecformat", IsSELVOTECFormat,
                "icisprintfinancialstatement", IsPrintFinancialStatement, "icisholdingstatement", IsHoldingStatement,
                "icisprintbillsummary", IsPrintBillSummary, "icreporttype", ReportType, "icfiredfrom", FiredFrom,
                "icisprideraformat", IsPRIDERAFormat, "icisallbill", IsAllBill, "icisbounceemail", IsBounceEmail,
                "idbounceemailfromdate", BounceEmailFromDate, "idbounceemailtodate", BounceEmailToDate, "icisunbilled", IsUnBilled,
                "icisshowfinancialbegin", IsShowFinancialBegin, "icisgstbill", IsGSTBill, "icisincludeclosedacc", IsIncludeClosedAcc);
            // Passing the ref ErrorMessage as out means ExecuteDataSet always writes it, and the
            // caller's prior text is lost.
            return OraProcedure.ExecuteDataSet(OraConnection, dbCommand, out ErrorMessage, "cur_out_clientglobalbill");
        }
    }
}
