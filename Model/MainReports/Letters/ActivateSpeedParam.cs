namespace Model.MainReports.Letters
{
    /// <summary>
    /// Criteria of the SPEED-e activation letters.
    /// </summary>
    public class ActivateSpeedParam : ReportBase
    {
    }
}
