using System;
using Model.Settings;

namespace Model.MainReports.BillSummary
{
    /// <summary>
    /// The criteria of the bill summary, branch-, family- or client-wise.
    /// </summary>
    public class modBillSummaryCriteria : ReportBase
    {
        public ReportName ReportNameProp { get; set; }

        public bool IsBillDate { get; set; }

        public DateTime? BillDate { get; set; }

        public bool UnBilledClient { get; set; }
    }
}
