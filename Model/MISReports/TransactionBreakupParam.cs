/*
 * Carries the breakup's criteria as plain auto-properties; nothing ties the pairs together or
 * checks them.
 */
using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the transaction breakup.
    /// </summary>
    public class TransactionBreakupParam
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string FromClientCode { get; set; }
        public string ToClientCode { get; set; }
        public string FromName { get; set; }
        public string ToName { get; set; }
        /// <summary>
        /// Left unset, this and the other strings read as null.
        /// </summary>
        public string UDSClients { get; set; }
    }
}
