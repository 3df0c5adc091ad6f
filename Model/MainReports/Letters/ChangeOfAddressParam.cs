namespace Model.MainReports.Letters
{
    /// <summary>
    /// Criteria of the change of address letters.
    /// </summary>
    public class ChangeOfAddressParam : ReportBase
    {
    }
}
