namespace Model.MainReports.Letters
{
    /// <summary>
    /// Criteria of the remat rejection letters.
    /// </summary>
    public class RematRejectionParam : ReportBase
    {
    }
}
