using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the maker / checker report.
    /// </summary>
    public class modMakerChekerReportParam
    {
        public DateTime DFROMDATE { get; set; }
        public DateTime DTODATE { get; set; }
        public DateTime DCLOSINGDATE { get; set; }
        public string CINSTRUCTIONTYPE { get; set; }
        public string CSTATUS { get; set; }
    }
}
