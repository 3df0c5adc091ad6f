namespace Model.MainReports.Letters
{
    /// <summary>
    /// Criteria of the account opening letters.
    /// </summary>
    public class AccountOpeningParam : ReportBase
    {
    }
}
