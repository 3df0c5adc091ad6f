namespace Model.MISReports
{
    /// <summary>
    /// A band of the bill analysis: the bills exceeding one amount and not exceeding the next.
    /// </summary>
    public class modBillAnalysis
    {
        public decimal NEXCEEDING { get; set; }
        public string NOTEXCEEDING { get; set; }
    }
}
