/*
 * Holds one pool to pool slip's number, action, client, dates, file, edit transaction and mode.
 */
using System;

namespace Model.Transactions
{
    /// <summary>
    /// A pool to pool slip (book tag ST).
    /// </summary>
    public class modPoolToPoolInstruction
    {
        public long SLIPNO { get; set; }

        public string CACTION { get; set; }

        public string CCLIENTBOID { get; set; }

        public DateTime? ISSUEDATE { get; set; }

        public DateTime? EXECUTIONDATE { get; set; }

        public string CFILENAME { get; set; }

        public int NTRANCTIONNOEDIT { get; set; }

        /// <summary>
        /// An int mode, as in the CM pool model; the client slip models use a string.
        /// </summary>
        public int INSTRUCTIONMODEID { get; set; }
    }
}
