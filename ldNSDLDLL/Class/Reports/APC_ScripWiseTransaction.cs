/*
 * Fetches ISIN-wise transaction rows for a firm and period through two overloads of
 * ScripWiseTransaction, each with its own stored procedure and cursor. The first lists the ISINs
 * moved in the period for a branch, family range and group. The second adds a UDSRTA list, name
 * and client code ranges, and an all-holding flag. Both share the leading dates, branch, family
 * codes and group, so the two overloads are told apart by the argument after GroupCode.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The transactions ISIN-wise: the ISINs transacted in a period, and the transactions of each for a range of
    /// clients. Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ScripWiseTransaction
    {
        public Database OraConnection { get; set; }

        /// <summary>
        /// An int FirmNumber straight after GroupCode selects this overload, while a string there
        /// selects the next one.
        /// </summary>
        public DataTable ScripWiseTransaction(string LoginName, string Password, string DataString, DateTime FromDate, DateTime ToDate,
                                              string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode, int FirmNumber,
                                              string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_scripwisetransactionisin",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idtodate", ToDate, "icbranchcode", BranchCode,
                "icfromfamilycode", FromFamilyCode, "ictofamilycode", ToFamilyCode, "icgroupcode", GroupCode, "icfiredfrom", FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_scripwisetransisin", out ErrorMessage);
        }

        /// <summary>
        /// Here IsAllHolding comes after the client codes, whereas in ScripWiseHolding it follows
        /// the dates, so callers must keep to this order.
        /// </summary>
        public DataTable ScripWiseTransaction(string LoginName, string Password, string DataString, DateTime FromDate, DateTime ToDate,
                                              string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode, string UDSRTA,
                                              string FromName, string ToName, string FromClientCode, string ToClientCode, bool IsAllHolding,
                                              int FirmNumber, string FiredFrom, out string ErrorMessage)
        {
            // The parameters follow the method's own order, with icisallholding placed just before
            // icfiredfrom.
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_scripwisetransaction",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idtodate", ToDate, "icbranchcode", BranchCode,
                "icfromfamilycode", FromFamilyCode, "ictofamilycode", ToFamilyCode, "icgroupcode", GroupCode,
                "icudsrta", UDSRTA, "icfromname", FromName, "ictoname", ToName, "icfromclientcode", FromClientCode,
                "ictoclientcode", ToClientCode, "icisallholding", IsAllHolding, "icfiredfrom", FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_scripwisetransaction", out ErrorMessage);
        }
    }
}
