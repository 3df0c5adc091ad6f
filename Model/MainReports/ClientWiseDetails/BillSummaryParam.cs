using System;

namespace Model.MainReports.ClientWiseDetails
{
    /// <summary>
    /// The criteria of the client-wise bill summary, by client or by family.
    /// </summary>
    public class BillSummaryParam
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public string BranchCode { get; set; }

        public string FromFamilyCode { get; set; }

        public string ToFamilyCode { get; set; }

        public string UDSClients { get; set; }

        public string FromName { get; set; }

        public string ToName { get; set; }

        public string FromClientCode { get; set; }

        public string ToClientCode { get; set; }

        public bool IsClientList { get; set; }
    }
}
