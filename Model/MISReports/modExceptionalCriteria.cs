/*
 * Holds the report's criteria as plain auto-properties with no checks.
 */
using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the exceptional report.
    /// </summary>
    public class modExceptionalCriteria
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        /// <summary>
        /// Nullable, unlike FromDate and ToDate, so a caller can leave the account date out; the
        /// other two read as DateTime.MinValue when unset.
        /// </summary>
        public DateTime? AccountDate { get; set; }
        public string FilterCreteria { get; set; }
        public decimal Amount { get; set; }
        public string ClientType { get; set; }
        public string BranchCode { get; set; }
        public string FromFamilyCode { get; set; }
        public string ToFamilyCode { get; set; }
    }
}
