/*
 * Holds one slip book issue as plain settable members: client and slip book tag, the slip and book
 * numbering, and the inward and dispatch dates. It computes nothing from them, so each number is
 * stored exactly as set.
 */
using System;

namespace Model.Masters.Slipbook
{
    /// <summary>
    /// A slip book issued to a client or POA.
    /// </summary>
    public class modAssignSlip
    {
        public string ACTION { get; set; }

        public string CCLIENTBOID { get; set; }

        public string CSLIPBOOKTAG { get; set; }

        public string CSERIALNOPFX { get; set; }

        public string CDISFORMAT { get; set; }

        public long NSTARTSLIPNO { get; set; }

        public int NNOOFSLIPSPERBOOK { get; set; }

        public long NSTARTBOOKNO { get; set; }

        public long NENDBOOKNO { get; set; }

        public DateTime DINWARDDATE { get; set; }

        public int CMODE { get; set; }

        /// <summary>
        /// DDISPATCHDATE is nullable and can be left unset. DINWARDDATE is not nullable and reads
        /// DateTime.MinValue when it was never set.
        /// </summary>
        public DateTime? DDISPATCHDATE { get; set; }

        public string CREFERENCE { get; set; }

        public string IsPOA { get; set; }

        /// <summary>
        /// DSTENDDATE is a string, so no date parsing or check happens here.
        /// </summary>
        public string DSTENDDATE { get; set; }

        public string Iccouriername { get; set; }
    }
}
