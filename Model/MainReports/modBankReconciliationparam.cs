namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the bank reconciliation: the bank account and the date.
    /// </summary>
    public class modBankReconciliationparam : ReportBase
    {
        public string BankCode { get; set; }
    }
}
