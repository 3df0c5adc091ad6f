namespace Model.MainReports.SlipReconciliation
{
    /// <summary>
    /// Criteria of the slip reconciliation detail: the kind of instruction.
    /// </summary>
    public class SlipReconciliationDetailParam : ReportBase
    {
        public int nInstruction { get; set; }
    }
}
