/*
 * Holds the valuation's criteria as plain auto-properties with no checks.
 */
using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the transaction valuation.
    /// </summary>
    public class TransactionValuationParam
    {
        public string CQtyOrValuation { get; set; }
        public string CDrCr { get; set; }
        /// <summary>
        /// A double, unlike the decimal amounts of the other criteria, so a threshold such as 0.1
        /// is stored as a binary approximation.
        /// </summary>
        public double NGreaterAmount_Qty { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string FromClientCode { get; set; }
        public string ToClientCode { get; set; }
        public string FromName { get; set; }
        public string ToName { get; set; }
        public string UDSClients { get; set; }
        public string BranchCode { get; set; }
    }
}
