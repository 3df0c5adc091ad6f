/*
 * Carries one remat request's identifiers, holders, ISIN, quantity, lock-in and dispatch details
 * as settable properties.
 */
using System;

namespace Model.Transactions.Remat
{
    /// <summary>
    /// A remat request (RRF) as the form enters it.
    /// </summary>
    public class modRematEntry
    {
        public string CACTION { get; set; }

        public int NTRANSACTION { get; set; }

        public DateTime? DENTRYDATE { get; set; }

        /// <summary>
        /// An int, unlike the string CRRFNUMBER; left unset it reads as zero.
        /// </summary>
        public int NRRNNUMBER { get; set; }

        public string CRRFNUMBER { get; set; }

        public int NTYPEOFSECURITIES { get; set; }

        public string CCLIENTBOID { get; set; }

        public string CSECONDHOLDER { get; set; }

        public string CTHIRDHOLDER { get; set; }

        public string CISINCODE { get; set; }

        /// <summary>
        /// Decimal quantity, the same type as the demat entry's nTotalQty.
        /// </summary>
        public decimal NQUANTITY { get; set; }

        public string CRRNSTATUS { get; set; }

        public string CTYPEOFLOT { get; set; }

        /// <summary>
        /// Nullable release date; NLOCKINCODE beside it is an int that defaults to zero when unset.
        /// </summary>
        public DateTime? DLOCKINRELEASEDATE { get; set; }

        public int NLOCKINCODE { get; set; }

        public string CLOCKINREMARKS { get; set; }

        public int NNOOFCERTIFICATE { get; set; }

        public int NFILETYPE { get; set; }

        public DateTime? DDocumentReceivedDate { get; set; }

        /// <summary>
        /// These flags are strings; their accepted values come from the code that fills them.
        /// </summary>
        public string CIsMutualFundISIN { get; set; }

        public string CAllUnitsAmountNone { get; set; }

        public string CCourierCode { get; set; }

        public string CInternalID { get; set; }

        public DateTime? DDispatchDate { get; set; }
    }
}
