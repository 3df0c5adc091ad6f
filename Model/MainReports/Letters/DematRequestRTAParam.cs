namespace Model.MainReports.Letters
{
    /// <summary>
    /// Criteria of the demat request letters to the RTA: DRF range, what the code range is of (DRN, ISIN or RTA), and whether the period is of the export date.
    /// </summary>
    public class DematRequestRTAParam : ReportBase
    {
        public string CFROMDRFNUMBER { get; set; }
        public string CTODRFNUMBER { get; set; }
        public bool SearchForDrn { get; set; }
        public bool SearchForIsin { get; set; }
        public bool SearchForRta { get; set; }
        public bool USEEXPORTDATE { get; set; }
    }
}
