using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the remat ageing analysis.
    /// </summary>
    public class modRematAgeingAnalysisParam
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public Settings.RematRegisterType RematRegisterType { get; set; }
        public int IPREVIOUSDAYS { get; set; }
    }
}
