/*
 * Holds one voucher's form type, date, number, branch, description, series and file name.
 */
using System;

namespace Model.Transactions
{
    /// <summary>
    /// A journal voucher or credit note.
    /// </summary>
    public class modJournalVoucher
    {
        /// <summary>
        /// If left unset this is CreditNote, the first FormType member.
        /// </summary>
        public Model.Settings.FormType FormType { get; set; }

        public string CMUACT { get; set; }

        public DateTime? DJOURNALDATE { get; set; }

        public string CJOURNALVOUCHER { get; set; }

        public string CBRANCHCODE { get; set; }

        public string FileName { get; set; }

        public string CJOURNALDESCRIPTION { get; set; }

        public string CSERIESTYPE { get; set; }

        public string CSERIESCODE { get; set; }

        /// <summary>
        /// A long, zero when not set, beside the string series type and code.
        /// </summary>
        public long NLASTSERIESNO { get; set; }
    }
}
