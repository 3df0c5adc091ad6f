using System;

namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the GST tax payable report: the period.
    /// </summary>
    public class modGSTTaxPayableParam
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }
    }
}
