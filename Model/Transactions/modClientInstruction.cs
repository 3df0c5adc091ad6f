/*
 * Holds one transfer slip's number, prefix, client, dates, file, mode, option, reason and
 * consideration amount.
 */
using System;

namespace Model.Transactions
{
    /// <summary>
    /// A client account transfer slip (book tag L) as the form enters it.
    /// </summary>
    public class modClientInstruction
    {
        public long SLIPNO { get; set; }

        public string CSERIALNOPFX { get; set; }

        public string CLDCONNECTION { get; set; }

        public string CACTION { get; set; }

        public int NFIRMNUMBER { get; set; }

        public string CCLIENTBOID { get; set; }

        public DateTime? ISSUEDATE { get; set; }

        public DateTime? EXECUTIONDATE { get; set; }

        public string CFILENAME { get; set; }

        /// <summary>
        /// Zero when not set, as for every int property in this class.
        /// </summary>
        public int NTRANCTIONNOEDIT { get; set; }

        public string INSTRUCTIONMODEID { get; set; }

        public int NOPTION { get; set; }

        public string DORMANT { get; set; }

        public int NTRANSFERREASONCODE { get; set; }

        public string CTRANSFERREASON { get; set; }

        /// <summary>
        /// A long, unlike the double used by the inter depository and POA slips, so it holds whole
        /// numbers only.
        /// </summary>
        public long CONSIDARATIONAMOUNT { get; set; }
    }
}
