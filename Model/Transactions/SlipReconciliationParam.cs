/*
 * Combines range filters (dates, instruction, status, mode, branch) with single-slip keys such as
 * cSerialNo and dExecutionDate in one object.
 */
using System;

namespace Model.Transactions
{
    /// <summary>
    /// The criteria of the slip reconciliation and of its zoom.
    /// </summary>
    public class SlipReconciliationParam
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        /// <summary>
        /// Int codes whose unset value is zero, so a zero filter cannot be told apart from none.
        /// </summary>
        public int nInstruction { get; set; }

        public int nStatus { get; set; }

        public int nMode { get; set; }

        public string BranchCode { get; set; }

        public string cIT { get; set; }

        public DateTime? dExecutionDate { get; set; }

        public string cSerialNo { get; set; }

        public string cSlipBookTag { get; set; }

        public string cRemark { get; set; }

        public string ReportFileName { get; set; }
    }
}
