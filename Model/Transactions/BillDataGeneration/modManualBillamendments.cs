/*
 * Holds paired from and to bounds on date, branch, family, bill number and ISIN that pick the
 * bills to amend.
 */
using System;

namespace Model.Transactions.BillDataGeneration
{
    /// <summary>
    /// The bills whose charges are amended by hand.
    /// </summary>
    public class modManualBillamendments
    {
        /// <summary>
        /// Both dates are nullable, so an unset bound arrives as null rather than a date.
        /// </summary>
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public string CFROMBRANCH { get; set; }

        public string CTOBRANCH { get; set; }

        public string FromFamilyCode { get; set; }

        public string ToFamilyCode { get; set; }

        /// <summary>
        /// Nullable longs, so each bill number bound may be absent on its own.
        /// </summary>
        public long? NFROMBILLNUMBER { get; set; }

        public long? NTOBILLNUMBER { get; set; }

        public string CFROMISINCODE { get; set; }

        public string CTOISINCODE { get; set; }
    }
}
