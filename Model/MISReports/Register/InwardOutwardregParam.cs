using System;

namespace Model.MISReports.Register
{
    /// <summary>
    /// The criteria of the inward / outward register.
    /// </summary>
    public class InwardOutwardregParam
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int Documentcode { get; set; }
        public int Dispatchcode { get; set; }
        public string Flag { get; set; }
    }
}
