using System;
namespace Model.MainReports
{
    /// <summary>
    /// The criteria every report form carries; the reports' own criteria derive from it.
    /// </summary>
    public class ReportBase
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }
    }
}
