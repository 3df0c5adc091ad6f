namespace Model.MainReports.SlipReconciliation
{
    /// <summary>
    /// Criteria of the slip reconciliation summary: the kind of instruction.
    /// </summary>
    public class SlipReconciliationSummaryParam : ReportBase
    {
        public int nInstruction { get; set; }
    }
}
