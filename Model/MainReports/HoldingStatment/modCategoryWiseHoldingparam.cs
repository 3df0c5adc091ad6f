namespace Model.MainReports.HoldingStatment
{
    /// <summary>
    /// The criteria of the category-wise holding.
    /// </summary>
    public class modCategoryWiseHoldingparam : ReportBase
    {
        public bool CheckValue { get; set; }

        public string FromRtaIsinDrnCode { get; set; }

        public string ToRtaIsinDrnCode { get; set; }

        public string Categories { get; set; }
    }
}
