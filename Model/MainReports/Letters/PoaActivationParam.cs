namespace Model.MainReports.Letters
{
    /// <summary>
    /// Criteria of the POA activation letters.
    /// </summary>
    public class PoaActivationParam : ReportBase
    {
    }
}
