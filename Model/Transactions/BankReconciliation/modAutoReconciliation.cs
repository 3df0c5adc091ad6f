namespace Model.Transactions.BankReconciliation
{
    /// <summary>
    /// A bank statement file and the cash bank entries to reconcile it against.
    /// </summary>
    public class modAutoReconciliation
    {
        public string CACCOUNTCODE { get; set; }

        public string BankFile { get; set; }

        public string CashEntryFile { get; set; }
    }
}
