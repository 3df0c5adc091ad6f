/*
 * Holds one inter depository slip's number, client, dates, file, mode, status code, reason,
 * consideration and the CCDSLCLIENTID value.
 */
using System;

namespace Model.Transactions
{
    /// <summary>
    /// An inter depository slip (book tag N), entered by the client or by a POA.
    /// </summary>
    public class modInterDepositoryInstructions
    {
        public long SLIPNO { get; set; }

        public string CSERIALNOPFX { get; set; }

        public string CLDCONNECTION { get; set; }

        public string CACTION { get; set; }

        public string CCLIENTBOID { get; set; }

        /// <summary>
        /// Unlike most slip models, these dates are non-nullable, so unset means DateTime.MinValue.
        /// </summary>
        public DateTime ISSUEDATE { get; set; }

        public DateTime EXECUTIONDATE { get; set; }

        public string CFILENAME { get; set; }

        public int NTRANCTIONNOEDIT { get; set; }

        public int INSTRUCTIONMODEID { get; set; }

        public int CLIENTSTATUSCODE { get; set; }

        public string DORMANT { get; set; }

        public int NTRANSFERREASONCODE { get; set; }

        public string CTRANSFERREASON { get; set; }

        /// <summary>
        /// Double, so amounts carry binary rounding; the combined and client slips use long
        /// instead.
        /// </summary>
        public double CONSIDARATIONAMOUNT { get; set; }

        public string CCDSLCLIENTID { get; set; }
    }
}
