using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The bill summary by fees code (scheme), of a bill date or of a period. Runs on OraConnection, the caller's
    /// session; a failure comes back in the message.
    /// </summary>
    public class APC_BillSummaryFeesCodeWise
    {
        public Database OraConnection { get; set; }

        public DataTable BillSummaryFeesCodeWise(string LoginName, string Password, string DataString, int FirmNumber, bool IsBillDate, DateTime BillDate,
                                                 DateTime FromDate, DateTime ToDate, string FeesCode, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_billsummaryfeescodewise",
                "infirmnumber", FirmNumber, "icisbilldate", IsBillDate, "idbilldate", BillDate, "idfromdate", FromDate,
                "idtodate", ToDate, "icfeescode", FeesCode, "icfiredfrom", FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_billsummaryfeescodewise", out ErrorMessage);
        }
    }
}
