using System;

namespace Model.MainReports
{
    /// <summary>
    /// What the clients' statements are asked for: a period, every client or the ones of a branch, a range of families
    /// within a group, a list of clients, a range of names or of codes; the order and the form of the report.
    /// </summary>
    public class ClientReportParam
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public bool EntireClient { get; set; }

        public string BranchCode { get; set; }

        public string FromFamilyCode { get; set; }

        public string ToFamilyCode { get; set; }

        public string GroupCode { get; set; }

        public string UDSClients { get; set; }

        public string FromName { get; set; }

        public string ToName { get; set; }

        public string FromClientCode { get; set; }

        public string ToClientCode { get; set; }

        public int SortOrder { get; set; }

        public string FinancialYear { get; set; }

        public Settings.ReportType ReportType { get; set; }
    }
}
