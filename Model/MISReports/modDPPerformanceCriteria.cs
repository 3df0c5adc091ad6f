using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the DP performance report and its zoom.
    /// </summary>
    public class modDPPerformanceCriteria
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string BranchCode { get; set; }
        public string FromClientCode { get; set; }
        public string ToClientCode { get; set; }
        public string FromClientName { get; set; }
        public string ToClientName { get; set; }
        public string UDSClients { get; set; }
        public string CINSTTYPE { get; set; }
    }
}
