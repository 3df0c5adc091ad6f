using System;

namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the bank reconciliation: the bank account and the date.
    /// </summary>
    public class modBankReconciliationparam
    {
        public string BankCode { get; set; }

        public DateTime? FromDate { get; set; }
    }
}
