/*
 * Holds one register line as flat, settable properties with no checks of their own. Its two dates
 * are nullable, so a line may carry no date, while the quantity and certificate count are zero
 * when left unset.
 */
using System;

namespace Model.Transactions
{
    /// <summary>
    /// A line of the inward outward register.
    /// </summary>
    public class modInwardOutwardRegister
    {
        /// <summary>
        /// ACTION is a free string; the class itself puts no limit on what it holds.
        /// </summary>
        public string ACTION { get; set; }

        public string ROWID { get; set; }

        public DateTime? DDATE { get; set; }

        public string CINOUTCBO { get; set; }

        public string CRECEIVEDFROM { get; set; }

        public string CDPID { get; set; }

        public string CTRADINGCODE { get; set; }

        public string CNAME { get; set; }

        public string CPARTICULAR { get; set; }

        public string CDESCRIPTION { get; set; }

        public string CDRFDRNNUMBER { get; set; }

        /// <summary>
        /// A decimal rather than an integer, so a fractional quantity is kept as entered.
        /// </summary>
        public decimal NQUANTITY { get; set; }

        public int NNOOFCERTIFICATE { get; set; }

        public string CSIGNATURE { get; set; }

        public string CACTIONTAKEN { get; set; }

        public string CREASONFORPENDING { get; set; }

        public string CREMARKS { get; set; }

        public string CREMARKS1 { get; set; }

        public string CDESTINATION { get; set; }

        public string CCITY { get; set; }

        public string CPINCODE { get; set; }

        public string CTHROUGH { get; set; }

        public string CWAYBILLNO { get; set; }

        public DateTime? DRTODATE { get; set; }

        public string CRTOREASON { get; set; }

        public string CRESENDDETAILS { get; set; }
    }
}
