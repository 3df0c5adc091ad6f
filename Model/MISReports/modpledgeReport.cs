using System;

namespace Model.MISReports
{
    /// <summary>
    /// The period of the pledge status report.
    /// </summary>
    public class modpledgeReport
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }
}
