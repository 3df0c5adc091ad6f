namespace Model.MainReports.Letters
{
    /// <summary>
    /// Criteria of the nominee change letters.
    /// </summary>
    public class NomineeChangeParam : ReportBase
    {
    }
}
