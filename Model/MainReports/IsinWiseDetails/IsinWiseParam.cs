/*
 * Holds the ISIN-wise holding and transaction criteria as plain properties with no logic. These
 * are a period, a branch, a family range, a group, the RTAs picked in UDSRTA, and client name and
 * code ranges.
 */
using System;

namespace Model.MainReports.IsinWiseDetails
{
    /// <summary>
    /// The criteria of the ISIN-wise holding and transactions.
    /// </summary>
    public class IsinWiseParam
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public string BranchCode { get; set; }

        public string FromFamilyCode { get; set; }

        public string ToFamilyCode { get; set; }

        public string GROUPCODE { get; set; }

        public string UDSRTA { get; set; }

        public string FromName { get; set; }

        public string ToName { get; set; }

        public string FromClientCode { get; set; }

        public string ToClientCode { get; set; }

        /// <summary>
        /// IsAllHolding reads false until the caller sets it.
        /// </summary>
        public bool IsAllHolding { get; set; }
    }
}
