namespace Model.MainReports.Letters
{
    /// <summary>
    /// Criteria of the account closure letters: the client statuses to list.
    /// </summary>
    public class AccountClosureParam : ReportBase
    {
        public string CDPCLIENTSTATUS { get; set; }
    }
}
