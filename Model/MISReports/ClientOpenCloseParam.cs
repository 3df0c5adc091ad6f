using System;

namespace Model.MISReports
{
    /// <summary>
    /// The period of the accounts opened and closed, by branch.
    /// </summary>
    public class ClientOpenCloseParam
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string BranchCode { get; set; }
    }
}
