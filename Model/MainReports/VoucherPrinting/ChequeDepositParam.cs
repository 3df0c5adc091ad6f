namespace Model.MainReports.VoucherPrinting
{
    /// <summary>
    /// Criteria of the cheque deposit slips: the bank account and the voucher number range.
    /// </summary>
    public class ChequeDepositParam : ReportBase
    {
        public string CACCOUNTCODE { get; set; }
        public string cFromVoucherNo { get; set; }
        public string cToVoucherNo { get; set; }
    }
}
