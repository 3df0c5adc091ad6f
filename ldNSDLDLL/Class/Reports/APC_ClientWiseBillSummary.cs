/*
 * Builds the call to dpnsdl.sp_clientwisebillsummary for a from/to period and a client range,
 * grouped by client or by family as ReportType says. It runs the call on OraConnection and returns
 * the cur_out_clientwisebillsummary cursor as a DataSet.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The bill summary of a period for a range of clients, by client or by family. Runs on OraConnection, the
    /// caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ClientWiseBillSummary
    {
        /// <summary>
        /// No member has an explicit value, so Client has the underlying value 0 and Family has 1.
        /// Reordering or inserting members changes what is sent.
        /// </summary>
        public enum BillSummaryReportType
        {
            Client,
            Family
        }

        public Database OraConnection { get; set; }

        public DataSet ClientWiseBillSummary(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                             string BranchCode, string FromFamilyCode, string ToFamilyCode, string UDSClients, string FromName,
                                             string ToName, string FromClientCode, string ToClientCode, BillSummaryReportType ReportType,
                                             string FiredFrom, ref string ErrorMessage)
        {
            // ReportType is passed as the enum value itself, alongside the other name, value
            // pairs; each name must stay next to its own value.
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_clientwisebillsummary",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idtodate", ToDate, "icbranchcode", BranchCode,
                "icfromfamilycode", FromFamilyCode, "ictofamilycode", ToFamilyCode, "icudsclients", UDSClients,
                "icfromname", FromName, "ictoname", ToName, "icfromclientcode", FromClientCode, "ictoclientcode", ToClientCode,
                "icreporttype", ReportType, "icfiredfrom", FiredFrom);
            // The ref ErrorMessage is passed on as out, so it is always overwritten.
            return OraProcedure.ExecuteDataSet(OraConnection, dbCommand, out ErrorMessage, "cur_out_clientwisebillsummary");
        }
    }
}
