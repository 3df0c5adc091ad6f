/*
 * Fetches pledge rows for a firm and period through one stored procedure. It takes two parallel
 * filter sets: a client code range, name range and UDS list for the pledgor, and a code range,
 * name range and UDS list for the pledgee. The nested enum picks which of the two sides the report
 * is drawn up by.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The pledges of a period, client-wise (the pledgor's range) or pledgee-wise (the pledgee's range). Runs on
    /// OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_PledgeInformation
    {
        /// <summary>
        /// Handed to the command as the enum value itself rather than a string, so turning it into
        /// text is left to OraCommand.Create.
        /// </summary>
        public enum PledgeReportType
        {
            PledgeInformation,
            PledgeeWisePledgeInfo
        }

        public Database OraConnection { get; set; }

        public DataTable PledgeInformation(string LoginName, string Password, string DataString, DateTime FromDate, DateTime ToDate,
                                           string FromClientCode, string ToClientCode, string FromClientName, string ToClientName, string UDSClients,
                                           string FromPledgeeCode, string ToPledgeeCode, string UDSPledgees, string FromPledgeeName, string ToPledgeeName,
                                           PledgeReportType ReportType, int FirmNumber, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_pledgeinformation",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idtodate", ToDate,
                "icfromclientcode", FromClientCode, "ictoclientcode", ToClientCode, "icfromclientname", FromClientName,
                "ictoclientname", ToClientName, "icudsclients", UDSClients, "icfrompledgeecode", FromPledgeeCode,
                "ictopledgeecode", ToPledgeeCode, "icudspledgees", UDSPledgees, "icfrompledgeename", FromPledgeeName,
                "ictopledgeename", ToPledgeeName, "icreporttype", ReportType, "icfiredfrom", FiredFrom);
            // ErrorMessage is an out parameter here, so callers need not give it a value
            // beforehand.
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_pledgeinformation", out ErrorMessage);
        }
    }
}
