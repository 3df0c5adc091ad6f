/*
 * Holds one closure or invocation slip, switched by ISCLOSER, with client, dates, closure type and
 * file.
 */
using System;

namespace Model.Transactions
{
    /// <summary>
    /// A pledge closure or invocation slip.
    /// </summary>
    public class modUnPledgeClosure
    {
        public string CACTION { get; set; }

        public long SlipNumber { get; set; }

        public bool ISCLOSER { get; set; }

        public string CCLIENTBOID { get; set; }

        public DateTime? ExecutionDate { get; set; }

        /// <summary>
        /// ClosureType is a string that sits alongside the ISCLOSER bool.
        /// </summary>
        public string ClosureType { get; set; }

        public DateTime? ClosureDate { get; set; }

        public string CFILENAME { get; set; }
    }
}
