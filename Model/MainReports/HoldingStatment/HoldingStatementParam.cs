namespace Model.MainReports.HoldingStatment
{
    /// <summary>
    /// The criteria of the branch-wise and family-wise holding summaries.
    /// </summary>
    public class HoldingStatementParam : ReportBase
    {
        public string FromFamilyName { get; set; }

        public string ToFamilyName { get; set; }
    }
}
