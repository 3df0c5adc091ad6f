using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The journal register: the journal vouchers of a period, of a range of numbers and of one kind. Runs on
    /// OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_JournalRegister
    {
        public enum JournalRegisterType
        {
            All,
            SingleSided,
            ForeignCurrencyTransactions,
            MasterEntries,
            OpeningEntries
        }

        public Database OraConnection { get; set; }

        public DataTable JournalRegister(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                         string FinancialYear, string BranchCode, string FromJVCode, string ToJVCode, JournalRegisterType JVFilter,
                                         int SortOrder, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_journalregister",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idtodate", ToDate, "icfinancialyear", FinancialYear,
                "icbranchcode", BranchCode, "icfromjvcode", FromJVCode, "ictojvcode", ToJVCode, "icjvfilter", JVFilter,
                "insortorder", SortOrder, "icfiredfrom", FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_journalregister", out ErrorMessage);
        }
    }
}
