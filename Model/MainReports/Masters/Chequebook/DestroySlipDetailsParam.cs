namespace Model.MainReports.Masters.Chequebook
{
    /// <summary>
    /// Criteria of the destroyed slips report.
    /// </summary>
    public class DestroySlipDetailsParam : ReportBase
    {
    }
}
