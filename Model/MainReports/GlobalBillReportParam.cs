namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the global bill and the statement of charges: what the bill prints.
    /// </summary>
    public class GlobalBillReportParam : ReportBase
    {
        public string FinancialYear { get; set; }

        public string GroupCode { get; set; }

        public bool IsAccountingInformation { get; set; }

        public bool IsTransactionStatementCharged { get; set; }

        public bool IsTransactionStatementAll { get; set; }

        public bool IsSELVOTECFormat { get; set; }

        public bool IsPrintFinancialStatement { get; set; }

        public bool IsHoldingStatement { get; set; }

        public bool IsPrintBillSummary { get; set; }

        public bool IsPRIDERAFormat { get; set; }

        public bool IsAllBill { get; set; }

        public bool IsUnBilled { get; set; }

        public bool IsShowFinancialBegin { get; set; }

        public bool IsGSTBill { get; set; }

        public bool IsIncludeClosedAcc { get; set; }
    }
}
