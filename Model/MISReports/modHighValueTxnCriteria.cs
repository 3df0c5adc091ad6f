/*
 * Carries the report's criteria as plain auto-properties, with no checks between the From and To
 * members.
 */
using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the high value transactions report.
    /// </summary>
    public class modHighValueTxnCriteria
    {
        /// <summary>
        /// Unset, this holds the enum value zero.
        /// </summary>
        public Settings.ReportType ReportType { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string InstructionType { get; set; }
        public string FromClientName { get; set; }
        public string ToClientName { get; set; }
        public string FromClientCode { get; set; }
        public string ToClientCode { get; set; }
        public string BranchCode { get; set; }
        /// <summary>
        /// Unset strings here read as null, not empty.
        /// </summary>
        public string UDSClients { get; set; }
    }
}
