namespace Model.MainReports.Masters
{
    /// <summary>
    /// The criteria of the branch, family, client and courier master reports.
    /// </summary>
    public class modBranchMasterReport : ReportBase
    {
    }
}
