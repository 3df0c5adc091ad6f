using System;

namespace Model.MISReports
{
    /// <summary>
    /// The period of the bill analysis.
    /// </summary>
    public class modBillAnalysisCriteria
    {
        public DateTime DFROMDATE { get; set; }
        public DateTime DTODATE { get; set; }
    }
}
