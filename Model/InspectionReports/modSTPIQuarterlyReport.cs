namespace Model.InspectionReports
{
    /// <summary>
    /// The criteria of the STPI quarterly report.
    /// </summary>
    public class modSTPIQuarterlyReport
    {
        /// <summary>
        /// "All", "April To June", "July To September", "October To December" or "January To March".
        /// </summary>
        public string CQUARTER { get; set; }
    }
}
