/*
 * Holds the client-wise financial summary criteria as plain properties with no logic.
 */
using System;

namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the client-wise financial summary.
    /// </summary>
    public class modFinancialSummaryParam
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        /// <summary>
        /// The holding and closing dates are non-nullable, so unset they read DateTime.MinValue,
        /// while the period dates stay null.
        /// </summary>
        public DateTime DHOLDINGDATE { get; set; }

        public DateTime DCLOSINGDATE { get; set; }

        public bool ISHOLDINGVALUATION { get; set; }

        public bool ISSHOWACCOUNTDETAILS { get; set; }

        public string BranchCode { get; set; }

        public bool ISEXCLUDEZERO { get; set; }
    }
}
