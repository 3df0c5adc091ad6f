/*
 * Fetches ISIN-wise holding rows through two overloads of ScripWiseHolding, each calling its own
 * stored procedure and returning one table. The first lists the ISINs held on one date for a
 * branch, family range and group. The second works over a period and adds a UDSRTA list, name and
 * client code ranges, and an all-holding flag. Both build the command on OraConnection and report
 * failure through the out message.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The holding ISIN-wise: the ISINs held as on a date, and the holders of each for a range of clients. Runs on
    /// OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ScripWiseHolding
    {
        public Database OraConnection { get; set; }

        /// <summary>
        /// A single DateTime followed by a string selects this overload. A call such as (date,
        /// branch, ...) resolves here, while (from, to, true, ...) resolves to the next one.
        /// </summary>
        public DataTable ScripWiseHolding(string LoginName, string Password, string DataString, DateTime HoldingDate, string BranchCode,
                                          string FromFamilyCode, string ToFamilyCode, string GroupCode, int FirmNumber, string FiredFrom,
                                          out string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_scripwiseholdingisin",
                "infirmnumber", FirmNumber, "idholdingdate", HoldingDate, "icbranchcode", BranchCode,
                "icfromfamilycode", FromFamilyCode, "ictofamilycode", ToFamilyCode, "icgroupcode", GroupCode, "icfiredfrom", FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_scripwiseholdingisin", out ErrorMessage);
        }

        /// <summary>
        /// IsAllHolding comes third in this signature, and it is sent as icisallholding straight
        /// after the two dates.
        /// </summary>
        public DataTable ScripWiseHolding(string LoginName, string Password, string DataString, DateTime FromDate, DateTime ToDate, bool IsAllHolding,
                                          string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode, string UDSRTA,
                                          string FromName, string ToName, string FromClientCode, string ToClientCode, int FirmNumber,
                                          string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_scripwiseholding",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idtodate", ToDate, "icisallholding", IsAllHolding,
                "icbranchcode", BranchCode, "icfromfamilycode", FromFamilyCode, "ictofamilycode", ToFamilyCode,
                "icgroupcode", GroupCode, "icudsrta", UDSRTA, "icfromname", FromName, "ictoname", ToName,
                "icfromclientcode", FromClientCode, "ictoclientcode", ToClientCode, "icfiredfrom", FiredFrom);
            // This reads a different cursor from the first overload, so each cursor name must stay
            // paired with its own procedure.
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_scripwiseholding", out ErrorMessage);
        }
    }
}
