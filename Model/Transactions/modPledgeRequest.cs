/*
 * Holds one pledge setup slip's number, transaction, type, client, pledgee DP and client,
 * agreement, dates, lock-in and file.
 */
using System;

namespace Model.Transactions
{
    /// <summary>
    /// A pledge setup slip (book tag W).
    /// </summary>
    public class modPledgeRequest
    {
        public string CACTION { get; set; }

        public long NSLIPNO { get; set; }

        public int NTRANSACTION { get; set; }

        public string CINSTRUCTIONTYPE { get; set; }

        public string CCLIENTBOID { get; set; }

        public string CPLEDGEEDPID { get; set; }

        public string CPLEDGEECLIENTID { get; set; }

        public string CAGREEMENTNO { get; set; }

        /// <summary>
        /// Four nullable dates follow; each may be null independently of the others.
        /// </summary>
        public DateTime? DTRANSACTIONDATE { get; set; }

        public DateTime? DDATEOFPLEDGE { get; set; }

        public DateTime? DPLEDGERELEASEDATE { get; set; }

        /// <summary>
        /// The lock-in code defaults to zero, while DLOCKINDATE beside it is nullable.
        /// </summary>
        public int NLOCKINCODE { get; set; }

        public DateTime? DLOCKINDATE { get; set; }

        public string CFILENAME { get; set; }
    }
}
