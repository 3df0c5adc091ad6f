/*
 * Gathers, as plain settable properties, the client selection and the switches for what the global
 * bill prints. The selection is a period, a financial year, a branch, a family range, a group, the
 * picked clients, and name and code ranges. The class holds no logic: each flag is false and each
 * date and string is null until the caller sets it.
 */
using System;
using Model.Settings;

namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the global bill and the statement of charges: the clients and what the bill prints.
    /// </summary>
    public class GlobalBillReportParam
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public string FinancialYear { get; set; }

        public bool EntireClient { get; set; }

        public string BranchCode { get; set; }

        public string FromFamilyCode { get; set; }

        public string ToFamilyCode { get; set; }

        public string GroupCode { get; set; }

        public string UDSClients { get; set; }

        public string FromName { get; set; }

        public string ToName { get; set; }

        public string FromClientCode { get; set; }

        public string ToClientCode { get; set; }

        /// <summary>
        /// Each Is flag is independent. The class sets none of them from another, so any mix of
        /// sections can be requested.
        /// </summary>
        public bool IsAccountingInformation { get; set; }

        public bool IsTransactionStatementCharged { get; set; }

        public bool IsTransactionStatementAll { get; set; }

        public bool IsSELVOTECFormat { get; set; }

        public bool IsPrintFinancialStatement { get; set; }

        public bool IsHoldingStatement { get; set; }

        public bool IsPrintBillSummary { get; set; }

        public ReportType ReportType { get; set; }

        public bool IsPRIDERAFormat { get; set; }

        public bool IsAllBill { get; set; }

        public bool IsBounceEmail { get; set; }

        /// <summary>
        /// The bounce dates are nullable and are not tied to IsBounceEmail here, so they may hold
        /// values while the flag is false.
        /// </summary>
        public DateTime? BounceEmailFromDate { get; set; }

        public DateTime? BounceEmailToDate { get; set; }

        public bool IsUnBilled { get; set; }

        public bool IsShowFinancialBegin { get; set; }

        public bool IsGSTBill { get; set; }

        public bool IsIncludeClosedAcc { get; set; }
    }
}
