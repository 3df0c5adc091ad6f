using System;

namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the client-wise transaction statement: what it shows, and the clients whose e-mail bounced in a period.
    /// </summary>
    public class TransactionReportParam : ClientReportParam
    {
        public string ISINCode { get; set; }

        public bool IsLadgerBalance { get; set; }

        public bool IsUnBilledclient { get; set; }

        public bool IsAllHolding { get; set; }

        public bool IsSELVOTECFormat { get; set; }

        public bool IsOmitClient { get; set; }

        public bool IsBounceEmail { get; set; }

        public DateTime? BounceEmailFromDate { get; set; }

        public DateTime? BounceEmailToDate { get; set; }
    }
}
