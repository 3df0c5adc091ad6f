namespace Model.MainReports.Masters.Chequebook
{
    /// <summary>
    /// Criteria of the slip book issue report: whether to list multiple DIS books.
    /// </summary>
    public class ChequeIssueInfoParam : ReportBase
    {
        public bool IsMultipleDIS { get; set; }
    }
}
