using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the clients turning major.
    /// </summary>
    public class modClientMinorToMajorparam
    {
        public string BranchCode { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }
}
