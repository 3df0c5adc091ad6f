/*
 * Carries one pledge confirmation: order number, dates, agreement, client and counterparty, ISIN,
 * quantity, slip, lock-in, acceptance and rejection notes.
 */
using System;

namespace Model.Transactions
{
    /// <summary>
    /// A pledge (or unpledge) confirmation of a pledge order.
    /// </summary>
    public class modPledgeConfirmation
    {
        public string CACTION { get; set; }

        public string CINSTNO_PLEDGEORDERNO { get; set; }

        public DateTime? DINSTRUCTIONDATE { get; set; }

        public DateTime? DPLEDGEDATE { get; set; }

        public string CAGREEMENTNUMBER { get; set; }

        public string CCLIENTBOID { get; set; }

        public string CPLEDGORCLIENT { get; set; }

        public string CISINCODE { get; set; }

        /// <summary>
        /// Decimal quantity, as in the freeze and remat entries.
        /// </summary>
        public decimal NQUANTITY { get; set; }

        public DateTime? DCLOSUREDATE { get; set; }

        public long NSLIPNO { get; set; }

        public DateTime? DEXECUTIONDATE { get; set; }

        public int NLOCKINCODE { get; set; }

        public DateTime? DRELEASEDATE { get; set; }

        /// <summary>
        /// Acceptance is a string, not a bool; CREJECTEDNOTES sits beside it.
        /// </summary>
        public string CACCEPTED_REJECTED { get; set; }

        public string CREJECTEDNOTES { get; set; }

        /// <summary>
        /// Transaction and sub-transaction numbers are ints, zero when unset.
        /// </summary>
        public int NTRANSACTION { get; set; }

        public int NSUBTRANSACTION { get; set; }
    }
}
