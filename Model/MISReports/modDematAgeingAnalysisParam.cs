using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the demat ageing analysis.
    /// </summary>
    public class modDematAgeingAnalysisParam
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public Settings.DematRegisterType DematRegisterType { get; set; }
        public int IPREVIOUSDAYS { get; set; }
    }
}
