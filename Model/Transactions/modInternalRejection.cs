/*
 * Records one rejected slip: serial and prefix, book tag and type, instruction type, client, ISIN,
 * quantity, reason, date, remarks and row id.
 */
using System;

namespace Model.Transactions
{
    /// <summary>
    /// A slip rejected by the DP itself before it is entered.
    /// </summary>
    public class modInternalRejection
    {
        /// <summary>
        /// A single char, so callers pass one-letter codes; unset it is the null character.
        /// </summary>
        public char Action { get; set; }

        public long? NSERIALNO { get; set; }

        public string CPREFIX { get; set; }

        public string CSLIPBOOKTAG { get; set; }

        /// <summary>
        /// Holds the book type as a SlipBookType object beside the CSLIPBOOKTAG string; nothing
        /// here keeps the two in step.
        /// </summary>
        public SlipBookType BookType { get; set; }

        public string CINSTRUCTIONTYPE { get; set; }

        public string CCLIENTBOID { get; set; }

        public string CISINCODE { get; set; }

        public string COTHERCOMPANYNAME { get; set; }

        public decimal? NQUANTITY { get; set; }

        public string CREASONCODE { get; set; }

        public DateTime? DEXECUTIONDATE { get; set; }

        public string CREMARKS { get; set; }

        public string CROWID { get; set; }
    }
}
