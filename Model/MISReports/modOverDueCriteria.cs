/*
 * Holds the register's criteria as plain auto-properties; nothing here validates or links them.
 */
using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the overdue register.
    /// </summary>
    public class modOverDueCriteria
    {
        public string InstructionType { get; set; }
        /// <summary>
        /// Non-nullable, so both dates read as DateTime.MinValue if a caller never sets them.
        /// </summary>
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string FromClientCode { get; set; }
        public string ToClientCode { get; set; }
        public string FromClientName { get; set; }
        public string ToClientName { get; set; }
        public string UDSClients { get; set; }
        public string BranchCode { get; set; }
    }
}
