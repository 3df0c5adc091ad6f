/*
 * Holds one POA slip's number, prefix, book tag, client, dates, market and settlement, file, entry
 * method, reason and consideration amount.
 */
using System;

namespace Model.Transactions
{
    /// <summary>
    /// A POA off market slip as the form enters it.
    /// </summary>
    public class modPOAInstructionParam
    {
        public long SLIPNO { get; set; }

        public string CSERIALNOPFX { get; set; }

        public string CSLIPBOOKTAG { get; set; }

        public string CACTION { get; set; }

        public string CCLIENTBOID { get; set; }

        /// <summary>
        /// Non-nullable dates default to DateTime.MinValue when the form leaves them unset.
        /// </summary>
        public DateTime DISSUEDON { get; set; }

        public DateTime DEXECUTIONDATE { get; set; }

        public string MARKETTYPE { get; set; }

        public string CSETTLEMENTNO { get; set; }

        public string FileName { get; set; }

        public int ITRANNO { get; set; }

        /// <summary>
        /// INSTRUCTIONMODEID is a string, while ITRANNO and INENTRYMETHOD are ints.
        /// </summary>
        public string INSTRUCTIONMODEID { get; set; }

        public int INENTRYMETHOD { get; set; }

        public int NREASONCODE { get; set; }

        public string CTRANSFERREASON { get; set; }

        public double CONSIDARATIONAMOUNT { get; set; }
    }
}
