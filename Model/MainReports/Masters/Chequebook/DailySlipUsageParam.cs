namespace Model.MainReports.Masters.Chequebook
{
    /// <summary>
    /// Criteria of the daily slip usage report.
    /// </summary>
    public class DailySlipUsageParam : ReportBase
    {
    }
}
