using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the nominees turning major.
    /// </summary>
    public class modClientNomineeMinorToMajorparam
    {
        public string BranchCode { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }
}
