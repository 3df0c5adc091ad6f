using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The holding summed by branch as on a date, or at the closing rates of a second date. Runs on OraConnection,
    /// the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_BranchWiseHoldingSummary
    {
        public Database OraConnection { get; set; }

        public DataTable BranchWiseHoldingSummary(string LoginName, string Password, string DataString, DateTime FromDate, DateTime ToDate,
                                                  bool IsClosingDate, string BranchCode, string ClientCode, string UDSClients, string FromName,
                                                  string ToName, int FirmNumber, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_branchwiseholdingsummary",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idtodate", ToDate, "icisclosingdate", IsClosingDate,
                "icbranchcode", BranchCode, "icclientcode", ClientCode, "icudsclients", UDSClients,
                "icfromname", FromName, "ictoname", ToName, "icfiredfrom", FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_branchwiseholding", out ErrorMessage);
        }
    }
}
