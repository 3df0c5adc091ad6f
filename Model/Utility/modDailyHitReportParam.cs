using System;
namespace Model.Utility
{
    /// <summary>
    /// The day whose menu hits are counted, for one menu and operator or (when checked) all of them.
    /// </summary>
    public class modDailyHitReportParam
    {
        public DateTime? FromDate { get; set; }

        public bool MenuChecked { get; set; }

        public bool MenuOperator { get; set; }

        public string CMENUNAME { get; set; }

        public string COPERATOR { get; set; }
    }
}
