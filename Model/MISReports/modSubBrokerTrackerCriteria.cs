/*
 * Carries the tracker's criteria as plain auto-properties with no checks.
 */
using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the sub-broker tracker.
    /// </summary>
    public class modSubBrokerTrackerCriteria
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string BranchCode { get; set; }
        /// <summary>
        /// Family names and family codes are both kept, each pair on its own; nothing here makes
        /// them agree.
        /// </summary>
        public string FromFamilyName { get; set; }
        public string ToFamilyName { get; set; }
        public string FromFamilyCode { get; set; }
        public string ToFamilyCode { get; set; }
        public string UDSClients { get; set; }
    }
}
