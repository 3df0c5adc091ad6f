using System;
using Model.Settings;

namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the financial reports: the client-wise ledger and the trial balance's zoom.
    /// </summary>
    public class FinanceReportParam
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public bool EntireClient { get; set; }

        public ReportType ReportType { get; set; }

        public string BranchCode { get; set; }

        public string FromFamilyCode { get; set; }

        public string ToFamilyCode { get; set; }

        public string GroupCode { get; set; }

        public string UDSClients { get; set; }

        public string FromName { get; set; }

        public string ToName { get; set; }

        public string FromClientCode { get; set; }

        public string ToClientCode { get; set; }

        public string SortOrder { get; set; }

        public string FinancialYear { get; set; }

        public bool IsScreen { get; set; }

        public string ScreenClientCode { get; set; }

        public bool PrintSysAccount { get; set; }
    }
}
