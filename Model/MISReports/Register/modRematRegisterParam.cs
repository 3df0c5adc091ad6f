using System;

namespace Model.MISReports.Register
{
    /// <summary>
    /// The criteria of the remat register; RematRegisterType holds a Settings.DematRegisterType value.
    /// </summary>
    public class modRematRegisterParam
    {
        public int RematRegisterType { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public bool CHKVALUATION { get; set; }
    }
}
