using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the client-wise and ISIN-wise holding patterns.
    /// </summary>
    public class modClientWiseHoldingPattern
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string BranchCode { get; set; }
        public string SortOrder { get; set; }
        public decimal NQUANTITY { get; set; }
        public decimal NMARKETVALUE { get; set; }
        public decimal NHOLDINGPERCENTAGE { get; set; }
        public string HoldingType { get; set; }
    }
}
