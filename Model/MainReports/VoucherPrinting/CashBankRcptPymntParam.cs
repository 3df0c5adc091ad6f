namespace Model.MainReports.VoucherPrinting
{
    /// <summary>
    /// Criteria of the cash/bank receipt, payment and journal voucher printing: the voucher number range.
    /// </summary>
    public class CashBankRcptPymntParam : ReportBase
    {
        public string cFromVoucherNo { get; set; }
        public string cToVoucherNo { get; set; }
    }
}
