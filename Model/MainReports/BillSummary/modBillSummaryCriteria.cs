/*
 * Holds the bill summary criteria as plain settable properties with no logic of its own. Dates and
 * strings stay null and the flags stay false until the caller sets them.
 */
using System;
using Model.Settings;

namespace Model.MainReports.BillSummary
{
    /// <summary>
    /// The criteria of the bill summary, branch-, family- or client-wise.
    /// </summary>
    public class modBillSummaryCriteria
    {
        public ReportName ReportNameProp { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public string FromClientCode { get; set; }

        public string ToClientCode { get; set; }

        public string FromClientName { get; set; }

        public string ToClientName { get; set; }

        public string UDSClients { get; set; }

        public bool IsBillDate { get; set; }

        /// <summary>
        /// BillDate is nullable and is not tied to IsBillDate, so either can be set without the
        /// other.
        /// </summary>
        public DateTime? BillDate { get; set; }

        public string BranchCode { get; set; }

        public bool UnBilledClient { get; set; }
    }
}
