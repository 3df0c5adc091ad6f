using System;
using Model.Settings;

namespace Model.MainReports
{
    /// <summary>
    /// The criteria a report form carries: the report, the period, the branch, family, group, client and
    /// name ranges or a list of clients (UDS), and the RTA/ISIN/DRN range or list.
    /// </summary>
    public class ReportBase
    {
        public ReportName ReportName { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public string BranchCode { get; set; }
        public string FromFamilyCode { get; set; }
        public string ToFamilyCode { get; set; }
        public string GROUPCODE { get; set; }
        public string FromClientCode { get; set; }
        public string ToClientCode { get; set; }
        public string FromName { get; set; }
        public string ToName { get; set; }
        public string FromClientName { get; set; }
        public string ToClientName { get; set; }
        public string UDSClients { get; set; }
        public string FromRtaIsinDrnCode { get; set; }
        public string ToRtaIsinDrnCode { get; set; }
        public string FromRtaIsinName { get; set; }
        public string ToRtaIsinName { get; set; }
        public string UDSRTA { get; set; }
    }
}
