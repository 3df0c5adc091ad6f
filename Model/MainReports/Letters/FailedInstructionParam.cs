namespace Model.MainReports.Letters
{
    /// <summary>
    /// Criteria of the failed instruction letters.
    /// </summary>
    public class FailedInstructionParam : ReportBase
    {
    }
}
