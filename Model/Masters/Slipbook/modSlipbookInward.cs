/*
 * Holds one inward lot of slip books as plain members: slip and book number ranges, slips per
 * book, and a transaction number that stays null until set.
 */
using System;

namespace Model.Masters.Slipbook
{
    /// <summary>
    /// A lot of slip books received from the printer.
    /// </summary>
    public class modSlipbookInward
    {
        public string action { get; set; }

        public string CSLIPBOOKTAG { get; set; }

        public DateTime DINWARDDATE { get; set; }

        public long NSTARTSLIPNO { get; set; }

        public long NENDSLIPNO { get; set; }

        public long NSTARTBOOKNO { get; set; }

        /// <summary>
        /// NNOOFSLIPSPERBOOK is long here but int on the assign model, so copying it across needs
        /// an explicit narrowing cast.
        /// </summary>
        public long NNOOFSLIPSPERBOOK { get; set; }

        public long NENDBOOKNO { get; set; }

        public long? NTRANSACTIONNO { get; set; }

        public string CSLIPPERFIX { get; set; }

        public string CDISFORMAT { get; set; }
    }
}
