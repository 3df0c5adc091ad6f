namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the financial (ledger) reports; on screen, the one client shown.
    /// </summary>
    public class FinanceReportParam : ClientReportParam
    {
        public bool IsScreen { get; set; }

        public string ScreenClientCode { get; set; }

        public bool PrintSysAccount { get; set; }
    }
}
