namespace Model.MainReports.Letters
{
    /// <summary>
    /// Criteria of the remat request letters to the RTA: the RRN range.
    /// </summary>
    public class RematRequestRTAParam : ReportBase
    {
        public string CFROMDRFNUMBER { get; set; }
        public string CTODRFNUMBER { get; set; }
    }
}
