using System;

namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the global holding: the holding date and the date of the closing rates.
    /// </summary>
    public class modGlobalHolding
    {
        public DateTime? HoldingDate { get; set; }

        public DateTime? ClosingRateDate { get; set; }
    }
}
