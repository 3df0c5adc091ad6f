namespace Model.MainReports.Masters.Chequebook
{
    /// <summary>
    /// Criteria of the stopped slips report: the slip number range comes in the RTA/ISIN/DRN code range.
    /// </summary>
    public class StopChequeParam : ReportBase
    {
    }
}
