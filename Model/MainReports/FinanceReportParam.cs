namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the financial reports: the client-wise ledger and the trial balance's zoom.
    /// </summary>
    public class FinanceReportParam : ReportBase
    {
        public string GroupCode { get; set; }

        public string SortOrder { get; set; }

        public string FinancialYear { get; set; }

        public bool IsScreen { get; set; }

        public string ScreenClientCode { get; set; }

        public bool PrintSysAccount { get; set; }
    }
}
