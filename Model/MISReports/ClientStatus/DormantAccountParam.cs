using System;

namespace Model.MISReports.ClientStatus
{
    /// <summary>
    /// The criteria of the dormant accounts: the period without transactions or holding, and the dates the holding is valued on.
    /// </summary>
    public class DormantAccountParam
    {
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public DateTime? dToDate { get; set; }
        public DateTime? dAccountOpenDate { get; set; }
        public DateTime? dHoldingDate { get; set; }
        public DateTime? dHoldingRateDate { get; set; }
        public string BranchCode { get; set; }
        public string FromFamilyCode { get; set; }
        public string ToFamilyCode { get; set; }
        public bool bActiveClient { get; set; }
        public string cHoldingDetails { get; set; }
    }
}
