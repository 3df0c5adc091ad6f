using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The bill summary client-wise, of a bill date or of a period, billed or unbilled. Runs on OraConnection, the
    /// caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_BillSummaryClientWise
    {
        public Database OraConnection { get; set; }

        public DataTable BillSummaryClientWise(string LoginName, string Password, string DataString, int FirmNumber, bool IsBillDate, DateTime BillDate,
                                               DateTime FromDate, DateTime ToDate, string BranchCode, bool UnBilledClient, string FiredFrom,
                                               ref string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_billsummaryclientwise",
                "infirmnumber", FirmNumber, "icisbilldate", IsBillDate, "idbilldate", BillDate, "idfromdate", FromDate,
                "idtodate", ToDate, "icbranchcode", BranchCode, "icunbilledclient", UnBilledClient, "icfiredfrom", FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_billsummaryclientwise", out ErrorMessage);
        }
    }
}
