/*
 * Only carries values: every member is an auto-property with no checks, so a caller gets back
 * exactly what it set.
 */
using System;

namespace Model.MISReports.Register
{
    /// <summary>
    /// The criteria of the charges registers (account opening, demat, remat, pledge, custodian, STP).
    /// </summary>
    public class modAccountOpeningChargesParam
    {
        /// <summary>
        /// Unset, this holds the enum value zero.
        /// </summary>
        public Settings.ReportName ReportName { get; set; }
        /// <summary>
        /// Both dates default to DateTime.MinValue when left unset, and nothing here checks their
        /// order.
        /// </summary>
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string BranchCode { get; set; }
        public string FromFamilyCode { get; set; }
        public string ToFamilyCode { get; set; }
        public string GROUPCODE { get; set; }
        public string UDSClients { get; set; }
        public string FromClientName { get; set; }
        public string ToClientName { get; set; }
        public string FromClientCode { get; set; }
        public string ToClientCode { get; set; }
    }
}
