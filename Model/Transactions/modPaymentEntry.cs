/*
 * Holds one voucher's entry type, document and series, date, account, branch, amount, debit or
 * credit side, cheque, contra and description.
 */
using System;

namespace Model.Transactions
{
    /// <summary>
    /// A cash or bank payment or receipt voucher.
    /// </summary>
    public class modPaymentEntry
    {
        public string CMUACT { get; set; }

        public string CENTRYTYPE { get; set; }

        public string CDOCUMENT { get; set; }

        public string CSERIESCODE { get; set; }

        public long NLASTSERIESNO { get; set; }

        public DateTime? DVOUCHERDATE { get; set; }

        public string CACCOUNTCODE { get; set; }

        public string CBRANCHCODE { get; set; }

        /// <summary>
        /// A double amount, so sums of many entries can pick up binary rounding error.
        /// </summary>
        public double NAMOUNT { get; set; }

        /// <summary>
        /// Debit/credit and receipt/payment are strings; their accepted values come from callers.
        /// </summary>
        public string CDEBITCREDIT { get; set; }

        public string CCHEQUENUMBER { get; set; }

        public string CRECEIPTPAYMENT { get; set; }

        public string CCONTRAENTRY { get; set; }

        public string CENTRYDESCRIPTION { get; set; }

        public string CFILENAME { get; set; }
    }
}
