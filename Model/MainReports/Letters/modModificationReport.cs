namespace Model.MainReports.Letters
{
    /// <summary>
    /// Criteria of the client modification letters.
    /// </summary>
    public class modModificationReport : ReportBase
    {
    }
}
