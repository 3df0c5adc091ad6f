using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the dormant accounts report.
    /// </summary>
    public class DormantAccountParamReport
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string BranchCode { get; set; }
    }
}
