using System;
using Model.Settings;

namespace Model.MainReports.ClientWiseDetails
{
    /// <summary>
    /// The criteria of the PAN-wise holding and transaction statements.
    /// </summary>
    public class modPANwiseHoldingCriteria
    {
        public ReportName ReportName { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public string PANDetails { get; set; }

        public ReportType ReportType { get; set; }
    }
}
