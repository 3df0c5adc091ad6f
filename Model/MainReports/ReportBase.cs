using System;
using Model.Settings;

namespace Model.MainReports
{
    /// <summary>
    /// The criteria every report form carries: the period, the report's name and type, and the range of
    /// branches, families, groups, clients and RTA/ISIN/DRN it covers. The reports' own criteria derive from it.
    /// </summary>
    public class ReportBase
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public ReportName ReportName { get; set; }

        public ReportType ReportType { get; set; }

        public bool EntireClient { get; set; }

        public string BranchCode { get; set; }

        public string FromFamilyCode { get; set; }

        public string ToFamilyCode { get; set; }

        public string GROUPCODE { get; set; }

        /// <summary>
        /// The clients picked one by one on the form.
        /// </summary>
        public string UDSClients { get; set; }

        public string FromName { get; set; }

        public string ToName { get; set; }

        public string FromClientCode { get; set; }

        public string ToClientCode { get; set; }

        public string FromClientName { get; set; }

        public string ToClientName { get; set; }

        /// <summary>
        /// Whether the report is only for the clients whose e-mail bounced between the two dates.
        /// </summary>
        public bool IsBounceEmail { get; set; }

        public DateTime? BounceEmailFromDate { get; set; }

        public DateTime? BounceEmailToDate { get; set; }

        public string FromRtaIsinDrnCode { get; set; }

        public string ToRtaIsinDrnCode { get; set; }

        public string FromRtaIsinName { get; set; }

        public string ToRtaIsinName { get; set; }

        /// <summary>
        /// The RTAs, ISINs or DRNs picked one by one on the form.
        /// </summary>
        public string UDSRTA { get; set; }
    }
}
