using System;

namespace Model.Transactions.BankReconciliation
{
    /// <summary>
    /// The criteria of a manual bank reconciliation.
    /// </summary>
    public class modManualReco
    {
        public DateTime? DCLEARANCEDATE { get; set; }

        public string CACCOUNTCODE { get; set; }

        public int NMONTH { get; set; }

        public string CRECOTYPE { get; set; }
    }
}
