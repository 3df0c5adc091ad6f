namespace Model.MainReports.SlipReconciliation
{
    /// <summary>
    /// Criteria of the list of instructions under POA.
    /// </summary>
    public class modPOAList : ReportBase
    {
    }
}
