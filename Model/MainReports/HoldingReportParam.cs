using System;

namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the client-wise holding statement (FromDate the holding date, ToDate the closing-rate date): what it shows,
    /// the clients whose e-mail bounced in a period, and for the clients with neither holding nor transactions, the period and dates.
    /// </summary>
    public class HoldingReportParam : ClientReportParam
    {
        public bool IsLadgerBal { get; set; }

        public bool NoHolding { get; set; }

        public bool NoHoldingNoTrans { get; set; }

        public bool IsIncludeDigital { get; set; }

        public DateTime? DTRANSFROMDATE { get; set; }

        public DateTime? DTRANSTODATE { get; set; }

        public DateTime? HoldingDate { get; set; }

        public DateTime? ClosingRateDate { get; set; }

        public bool IsBounceEmail { get; set; }

        public DateTime? BounceEmailFromDate { get; set; }

        public DateTime? BounceEmailToDate { get; set; }
    }
}
