/*
 * Records one document movement for a client, with its code, dates, dispatch code, reference,
 * in/out flag and who handled it.
 */
using System;

namespace Model.Transactions
{
    /// <summary>
    /// A client document received or given.
    /// </summary>
    public class modInwardOutward
    {
        public string CUACT { get; set; }

        public int NTRANSACTION { get; set; }

        public string CCLIENTBOID { get; set; }

        /// <summary>
        /// The document code is a long and the dispatch code an int; both read zero if unset.
        /// </summary>
        public long NDOCUMENTCODE { get; set; }

        public DateTime? DDOCUMENTDATE { get; set; }

        public DateTime? DRECGIVDATE { get; set; }

        public int NDISPATCHCODE { get; set; }

        public string CREFERENCE { get; set; }

        public string CINOUTFLAG { get; set; }

        public string CRECGIVBY { get; set; }
    }
}
