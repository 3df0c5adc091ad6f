/*
 * Describes one freeze or unfreeze record, switched by ISFREEZE, with its account, ISIN, quantity,
 * level, reason and execution date.
 */
using System;

namespace Model.Transactions
{
    /// <summary>
    /// An account or ISIN freeze (936) or unfreeze (937) as the form enters it.
    /// </summary>
    public class modFreezeUnFreeze
    {
        public string CACTION { get; set; }

        public bool ISFREEZE { get; set; }

        /// <summary>
        /// A long here, while the demat, remat, inward and pledge models use int for their
        /// transaction number.
        /// </summary>
        public long NTRANSACTION { get; set; }

        public string CROWID { get; set; }

        public string CCLIENTBOID { get; set; }

        public string CISINCODE { get; set; }

        public decimal NQUANTITY { get; set; }

        /// <summary>
        /// Level and reason codes are ints and default to zero when unset.
        /// </summary>
        public int NFREEZEUNFREEZELEVEL { get; set; }

        public int NREASONCODE { get; set; }

        public DateTime? DEXECUTIONDATE { get; set; }

        public string CFREEZEDESC { get; set; }

        public string CBPINSTID { get; set; }

        public string CFREEZEREMARK { get; set; }
    }
}
