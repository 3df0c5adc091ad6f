namespace Model.MainReports.Letters
{
    /// <summary>
    /// Criteria of the demat rejection letters: DRN and ISIN ranges and valuation.
    /// </summary>
    public class DematRejectionParam : ReportBase
    {
        public string CFrDRNNO { get; set; }
        public string CToDRNNO { get; set; }
        public string CFrISINNO { get; set; }
        public string CToISINNO { get; set; }
        public bool CHKVALUATION { get; set; }
    }
}
