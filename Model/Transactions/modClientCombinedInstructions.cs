/*
 * Carries one combined slip's header plus, for each of its on market, off market and inter
 * depository parts, a parallel file name, reason code, reason text and consideration amount.
 */
using System;

namespace Model.Transactions
{
    /// <summary>
    /// A client combined slip (book tag LN), with the files and reasons of its on market, off market and inter depository lines.
    /// </summary>
    public class modClientCombinedInstructions
    {
        public long SLIPNO { get; set; }

        public string CSERIALNOPFX { get; set; }

        public string CLDCONNECTION { get; set; }

        public string CACTION { get; set; }

        public int NFIRMNUMBER { get; set; }

        public string CCLIENTBOID { get; set; }

        public DateTime? ISSUEDATE { get; set; }

        public DateTime? EXECUTIONDATE { get; set; }

        public string CONMARKETFILENAME { get; set; }

        public string COFFMARKETFILENAME { get; set; }

        public string CINTERDEPOSITORYFILENAME { get; set; }

        public int NTRANCTIONNOEDIT { get; set; }

        /// <summary>
        /// A string here, while the pool to pool and CM pool models type their INSTRUCTIONMODEID as
        /// int.
        /// </summary>
        public string INSTRUCTIONMODEID { get; set; }

        public string DORMANT { get; set; }

        /// <summary>
        /// Reason codes are ints that default to zero; each pairs with the reason text right after
        /// it.
        /// </summary>
        public int NONTRANSFERREASONCODE { get; set; }

        public string CONTRANSFERREASON { get; set; }

        public int NOFFTRANSFERREASONCODE { get; set; }

        public string COFFTRANSFERREASON { get; set; }

        public int NIDTRANSFERREASONCODE { get; set; }

        public string CIDTRANSFERREASON { get; set; }

        /// <summary>
        /// Longs, so whole amounts only; the inter depository, POA and pay-in models use double for
        /// the same amount.
        /// </summary>
        public long ONCONSIDARATIONAMOUNT { get; set; }

        public long OFFCONSIDARATIONAMOUNT { get; set; }

        public long IDCONSIDARATIONAMOUNT { get; set; }
    }
}
