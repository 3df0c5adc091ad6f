namespace Model.MainReports.SlipReconciliation
{
    /// <summary>
    /// Criteria of the slips pending reconciliation: the kind of instruction.
    /// </summary>
    public class SlipPendingParam : ReportBase
    {
        public int nInstruction { get; set; }
    }
}
