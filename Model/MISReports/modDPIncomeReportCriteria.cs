using System;

namespace Model.MISReports
{
    /// <summary>
    /// The period of the DP income report.
    /// </summary>
    public class modDPIncomeReportCriteria
    {
        public DateTime DFROMDATE { get; set; }
        public DateTime DTODATE { get; set; }
    }
}
