namespace Model.MainReports.Letters
{
    /// <summary>
    /// Criteria of the dormant account letters.
    /// </summary>
    public class DormantLetterParam : ReportBase
    {
    }
}
