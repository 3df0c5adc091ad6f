/*
 * Builds the call to dpnsdl.sp_clientbill from the bill date, the client range and the print
 * choices the form passes. It runs the call on OraConnection and hands back the rows of its
 * cur_out_clientbill cursor as a DataSet. OraConnection must be set before ClientBill is called,
 * because both building and running the command go through it. The class keeps no other state.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The clients' bill (statement of charges) of a bill date, with what the form asks it to print. Runs on
    /// OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ClientBill
    {
        /// <summary>
        /// The database the command is built on and run against; the caller sets it, and this class
        /// only reads it.
        /// </summary>
        public Database OraConnection { get; set; }

        public DataSet ClientBill(string LoginName, string Password, string DataString, int FirmNumber, DateTime BillDate, string FinancialYear,
                                  bool EntireClient, string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode,
                                  string UDSClients, string FromName, string ToName, string FromClientCode, string ToClientCode,
                                  bool IsAccountingInformation, bool IsTransactionStatementCharged, bool IsTransactionStatementAll,
                                  bool IsSELVOTECFormat, bool IsPrintFinancialStatement, bool IsHoldingStatement, string ReportType,
                                  string FiredFrom, bool IsAllBill, bool IsGSTBill, bool IsIncludeClosedAcc, bool IsBounceEmail,
                                  DateTime BounceEmailFromDate, DateTime BounceEmailToDate, bool IsUnBilled, ref string ErrorMessage)
        {
            // Parameters reach OraCommand.Create as one flat list of name, value pairs, so each
            // procedure parameter name must stay directly before its value. Dropping or adding a
            // single item would pair every later name with the wrong value. Flags go in as plain
            // bools, and the bill date and both bounce dates go in as DateTimes.
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_clientbill",
                "infirmnumber", FirmNumber, "idbilldate", BillDate, "icfinancialyear", FinancialYear,
                "icentireclient", EntireClient, "icbranchcode", BranchCode, "icfromfamilycode", FromFamilyCode, "ictofamilycode", ToFamilyCode,
                "icgroupcode", GroupCode, "icudsclients", UDSClients, "icfromname", FromName, "ictoname", ToName,
                "icfromclientcode", FromClientCode, "ictoclientcode", ToClientCode,
                "icisaccountinginformation", IsAccountingInformation, "icistransstatementcharged", IsTransactionStatementCharged,
                "icistransstatementall", IsTransactionStatementAll, "icisselvotecformat", IsSELVOTECFormat,
                "icisprintfinancialstatement", IsPrintFinancialStatement, "icisholdingstatement", IsHoldingStatement,
                "icreporttype", ReportType, "icfiredfrom", FiredFrom, "icisallbill", IsAllBill, "icisgstbill", IsGSTBill,
                "icisincludeclosedacc", IsIncludeClosedAcc, "icisbounceemail", IsBounceEmail,
                "idbounceemailfromdate", BounceEmailFromDate, "idbounceemailtodate", BounceEmailToDate, "icisunbilled", IsUnBilled);
            // ErrorMessage is a ref parameter passed on as out, so ExecuteDataSet must assign it
            // and whatever the caller put in it is always overwritten. cur_out_clientbill names
            // the output cursor whose rows are read.
            return OraProcedure.ExecuteDataSet(OraConnection, dbCommand, out ErrorMessage, "cur_out_clientbill");
        }
    }
}
