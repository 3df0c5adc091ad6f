namespace Model.MainReports.Letters
{
    /// <summary>
    /// Criteria of the DIS issuance letters: the operator who issued the books.
    /// </summary>
    public class DisIssuanceParam : ReportBase
    {
        public string COPERATOR { get; set; }
    }
}
