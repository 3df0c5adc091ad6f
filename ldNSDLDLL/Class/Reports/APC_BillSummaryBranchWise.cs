using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The bill summary of a period, branch-wise, for a range of clients. Runs on OraConnection, the caller's
    /// session; a failure comes back in the message.
    /// </summary>
    public class APC_BillSummaryBranchWise
    {
        public Database OraConnection { get; set; }

        public DataTable BillSummaryBranchWise(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                           string FromClientCode, string ToClientCode, string FromClientName, string ToClientName,
                                           string UDSClients, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_billsummarybranchwise",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idtodate", ToDate,
                "icfromclientcode", FromClientCode, "ictoclientcode", ToClientCode, "icfromclientname", FromClientName,
                "ictoclientname", ToClientName, "icudsclients", UDSClients, "icfiredfrom", FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_billsummarybranchwise", out ErrorMessage);
        }
    }
}
