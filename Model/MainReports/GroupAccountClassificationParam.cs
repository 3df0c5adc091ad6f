namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the group account classification: the account group and the period.
    /// </summary>
    public class GroupAccountClassificationParam : ReportBase
    {
    }
}
