using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the BSDA report: the valuation date and the clients it covers.
    /// </summary>
    public class BSDAReportParam
    {
        public DateTime FromDate { get; set; }
        public string BranchCode { get; set; }
        public string GROUPCODE { get; set; }
        public string FromFamilyCode { get; set; }
        public string ToFamilyCode { get; set; }
    }
}
