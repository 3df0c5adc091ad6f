using System;

namespace Model.MainReports.IsinWiseDetails
{
    /// <summary>
    /// The criteria of the IPO allotment details.
    /// </summary>
    public class modIPOAllotmentDetailsParam
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public string CISINCODE { get; set; }
    }
}
