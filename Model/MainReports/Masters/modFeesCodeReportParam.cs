namespace Model.MainReports.Masters
{
    /// <summary>
    /// Criteria of the clients' fees code report.
    /// </summary>
    public class modFeesCodeReportParam : ReportBase
    {
    }
}
