/*
 * Holds one debarred entity's record as plain properties, with an action code carried in CACTION.
 */
using System;

namespace Model.Masters.GeneralMaster
{
    /// <summary>
    /// An entity debarred by SEBI.
    /// </summary>
    public class modDebarredMaster
    {
        public string CACTION { get; set; }

        public int NCODE { get; set; }

        public string CACCOUNTNAME { get; set; }

        public string CADDRESS1 { get; set; }

        public string CADDRESS2 { get; set; }

        public string CADDRESS3 { get; set; }

        public string CCITY { get; set; }

        /// <summary>
        /// NPINCODE is nullable, so a missing pin code stays null rather than 0.
        /// </summary>
        public int? NPINCODE { get; set; }

        public string CPANNUMBER { get; set; }

        public string CTELEPHONE1 { get; set; }

        public string CTELEPHONE2 { get; set; }

        /// <summary>
        /// The start and end dates are non-nullable and read DateTime.MinValue when unset.
        /// </summary>
        public DateTime DSTARTDATE { get; set; }

        public DateTime DENDDATE { get; set; }

        public string CREMARK { get; set; }
    }
}
