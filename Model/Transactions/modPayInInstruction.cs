/*
 * Describes one pay-in, pay-out or inter settlement slip, with from and to market type and
 * settlement number pairs, reason and consideration.
 */
using System;

namespace Model.Transactions
{
    /// <summary>
    /// A pay-in, pay-out or inter settlement slip.
    /// </summary>
    public class modPayInInstruction
    {
        public long NSLIPNO { get; set; }

        public string CSERIALNOPFX { get; set; }

        public string CCLIENTBOID { get; set; }

        public string CSTATUSCODE { get; set; }

        /// <summary>
        /// An int instruction type, separate from the string status code CSTATUSCODE.
        /// </summary>
        public int INSTRUCTIONTYPE { get; set; }

        public DateTime? DISSUEDATE { get; set; }

        public DateTime? DEXECUTIONDATE { get; set; }

        public string CFILENAME { get; set; }

        public int NTRANCTIONNOEDIT { get; set; }

        public int INSTRUCTIONMODEID { get; set; }

        public int NTRANSFERREASONCODE { get; set; }

        public string CTRANSFERREASON { get; set; }

        /// <summary>
        /// Double consideration, as in the inter depository and POA slips.
        /// </summary>
        public double CONSIDARATIONAMOUNT { get; set; }

        public string CFROMMARKETTYPE { get; set; }

        public string CFROMSETTLEMENTNO { get; set; }

        public string CTOMARKETTYPE { get; set; }

        public string CTOSETTLEMENTNO { get; set; }

        /// <summary>
        /// A string; its accepted values are set by callers.
        /// </summary>
        public string CDISFORMAT { get; set; }
    }
}
