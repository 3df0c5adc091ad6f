using System;

namespace Model.MISReports.ClientStatus
{
    /// <summary>
    /// The criteria of the accounts opened or closed details.
    /// </summary>
    public class ClientAcOpenDetilsParam
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string BranchCode { get; set; }
        public bool bIsActiveClient { get; set; }
        public Settings.ReportName ReportName { get; set; }
    }
}
