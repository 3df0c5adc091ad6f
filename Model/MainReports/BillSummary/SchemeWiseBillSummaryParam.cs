using System;

namespace Model.MainReports.BillSummary
{
    /// <summary>
    /// The criteria of the scheme-wise (fees code-wise) bill summary.
    /// </summary>
    public class SchemeWiseBillSummaryParam
    {
        public bool ISBILLDATE { get; set; }

        public DateTime DBILLDATE { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public string CFEESCODE { get; set; }
    }
}
