/*
 * Carries the report's criteria as plain auto-properties, so setting one member affects no other.
 */
using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the active / inactive ISIN holders report.
    /// </summary>
    public class modActiceInactiveISINHolder
    {
        /// <summary>
        /// Unset, this holds the enum value zero.
        /// </summary>
        public Settings.ActiveInactiveType ActiveInactiveType { get; set; }
        /// <summary>
        /// A single date, not a range: it defaults to DateTime.MinValue when unset.
        /// </summary>
        public DateTime AsOnDate { get; set; }
        public string BranchCode { get; set; }
        public string FromFamilyCode { get; set; }
        public string ToFamilyCode { get; set; }
        public string GROUPCODE { get; set; }
        public string UDSClients { get; set; }
        public string FromName { get; set; }
        public string ToName { get; set; }
        public string FromClientCode { get; set; }
        public string ToClientCode { get; set; }
    }
}
