namespace Model.MainReports.Letters
{
    /// <summary>
    /// Criteria of the demat acceptance/rejection letters from the RTA: the DRF number range.
    /// </summary>
    public class DematRejectionRTAParam : ReportBase
    {
        public string CFROMDRFNUMBER { get; set; }
        public string CTODRFNUMBER { get; set; }
    }
}
