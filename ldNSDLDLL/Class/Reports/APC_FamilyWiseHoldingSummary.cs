using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The holding summed by family as on a date, or at the closing rates of a second date. Runs on OraConnection,
    /// the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_FamilyWiseHoldingSummary
    {
        public Database OraConnection { get; set; }

        public DataTable FamilyWiseHoldingSummary(string LoginName, string Password, string DataString, DateTime FromDate, DateTime ToDate,
                                                  bool IsClosingDate, string FromFamilyCode, string ToFamilyCode, string UDSFamilies,
                                                  string FromFamilyName, string ToFamilyName, string BranchCode, int FirmNumber, string FiredFrom,
                                                  out string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_familywiseholdingsummary",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idtodate", ToDate, "icisclosingdate", IsClosingDate,
                "icfromfamilycode", FromFamilyCode, "ictofamilycode", ToFamilyCode, "icudsfamilies", UDSFamilies,
                "icfromfamilyname", FromFamilyName, "ictofamilyname", ToFamilyName, "icbranchcode", BranchCode, "icfiredfrom", FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_familywiseholding", out ErrorMessage);
        }
    }
}
