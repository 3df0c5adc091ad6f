/*
 * Builds the call to dpnsdl.sp_clientcombinedbill from a from/to period, the client range, the
 * report type and the bounce-email window. It runs the call on OraConnection and returns the
 * cur_out_clientcombinedbill cursor as a DataSet. OraConnection must be set before the call;
 * nothing else is kept between calls.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The clients' combined bill (bill, transactions and ledger) for a period, or their passbook. Runs on
    /// OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ClientCombinedBill
    {
        /// <summary>
        /// The caller's database; it is read on each call to build and run the command.
        /// </summary>
        public Database OraConnection { get; set; }

        public DataSet ClientCombinedBill(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                          string FinancialYear, bool EntireClient, string BranchCode, string FromFamilyCode, string ToFamilyCode,
                                          string GroupCode, string UDSClients, string FromName, string ToName, string FromClientCode, string ToClientCode,
                                          string ReportType, string FiredFrom, bool IsBounceEmail, DateTime BounceEmailFromDate, DateTime BounceEmailToDate,
                                          ref string ErrorMessage)
        {
            // Name, value pairs in one list: each procedure parameter name must be followed
            // directly by its value, or every later pair shifts.
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_clientcombinedbill",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idtodate", ToDate, "icfinancialyear", FinancialYear,
                "icentireclient", EntireClient, "icbranchcode", BranchCode, "icfromfamilycode", FromFamilyCode, "ictofamilycode", ToFamilyCode,
                "icgroupcode", GroupCode, "icudsclients", UDSClients, "icfromname", FromName, "ictoname", ToName,
                "icfromclientcode", FromClientCode, "ictoclientcode", ToClientCode, "icreporttype", ReportType, "icfiredfrom", FiredFrom,
                "icisbounceemail", IsBounceEmail, "idbounceemailfromdate", BounceEmailFromDate, "idbounceemailtodate", BounceEmailToDate);
            // The ref ErrorMessage is handed on as out, so the caller's earlier value is always
            // replaced.
            return OraProcedure.ExecuteDataSet(OraConnection, dbCommand, out ErrorMessage, "cur_out_clientcombinedbill");
        }
    }
}
