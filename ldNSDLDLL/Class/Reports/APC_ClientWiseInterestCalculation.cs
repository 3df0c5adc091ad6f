/*
 * Builds the call to dpnsdl.sp_clientwiseinterestcalc for a from/to period and ranges of client
 * code, client name and family within a branch. It runs the call on OraConnection and returns the
 * cur_out_clientwiseinterest cursor as a single DataTable.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The interest on the clients' debit balances over a period. Runs on OraConnection, the caller's session; a
    /// failure comes back in the message.
    /// </summary>
    public class APC_ClientWiseInterestCalculation
    {
        public Database OraConnection { get; set; }

        public DataTable ClientWiseInterestCalculation(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate,
                                                       DateTime ToDate, string FromClientCode, string ToClientCode, string FromClientName,
                                                       string ToClientName, string BranchCode, string FromFamilyCode, string ToFamilyCode,
                                                       string FinancialYear, string FiredFrom, ref string ErrorMessage)
        {
            // Parameters are name, value pairs in a single list, each name directly before its
            // value; the client name range travels as icfromclientname and ictoclientname.
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_clientwiseinterestcalc",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idtodate", ToDate,
                "icfromclientcode", FromClientCode, "ictoclientcode", ToClientCode, "icfromclientname", FromClientName,
                "ictoclientname", ToClientName, "icbranchcode", BranchCode, "icfromfamilycode", FromFamilyCode,
                "ictofamilycode", ToFamilyCode, "icfinancialyear", FinancialYear, "icfiredfrom", FiredFrom);
            // ExecuteTable takes the cursor name before the out message, the reverse of the
            // ExecuteDataSet calls; ErrorMessage is always overwritten.
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_clientwiseinterest", out ErrorMessage);
        }
    }
}
