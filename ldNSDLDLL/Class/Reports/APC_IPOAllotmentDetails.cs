/*
 * Fetches IPO allotment rows for a firm and date range through two stored procedures, and each
 * returns one table. Both methods build their command on OraConnection, which must be set before
 * either is called. Both hand any error text back through the out parameter.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The IPO allotments of a period: the ISINs allotted, and the allotments of one ISIN. Runs on OraConnection, the
    /// caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_IPOAllotmentDetails
    {
        public Database OraConnection { get; set; }

        public DataTable ISINIPOAllotmentDetails(string LoginName, string Password, string DataString, DateTime FromDate, DateTime ToDate,
                                                 int FirmNumber, string FiredFrom, out string ErrorMessage)
        {
            // Names and values alternate in this argument list. The second method sends these same
            // four plus icisincode to narrow the rows to one ISIN.
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_isinipoallotmentdetails",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idtodate", ToDate, "icfiredfrom", FiredFrom);
            // The last string names the cursor the rows are read from, and the second method reads
            // a different one.
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_isinipoallotment", out ErrorMessage);
        }

        public DataTable IPOAllotmentDetails(string LoginName, string Password, string DataString, DateTime FromDate, DateTime ToDate,
                                             string ISINCode, int FirmNumber, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_ipoallotmentdetails",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idtodate", ToDate, "icisincode", ISINCode, "icfiredfrom", FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_ipoallotment", out ErrorMessage);
        }
    }
}
