namespace Model.MainReports.Letters
{
    /// <summary>
    /// Criteria of the bank details change letters.
    /// </summary>
    public class BankAddressChangeParam : ReportBase
    {
    }
}
