namespace Model.MainReports.Masters.Chequebook
{
    /// <summary>
    /// Criteria of the slip book inward summary.
    /// </summary>
    public class ChequeBookSummaryParam : ReportBase
    {
    }
}
