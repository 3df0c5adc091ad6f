namespace Model.MainReports.Masters
{
    /// <summary>
    /// Criteria of the nominee register and the opening balance reports.
    /// </summary>
    public class modNomineeReportParam : ReportBase
    {
    }
}
