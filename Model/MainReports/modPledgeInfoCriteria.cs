using Model.Settings;

namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the pledge information, client-wise or pledgee-wise.
    /// </summary>
    public class modPledgeInfoCriteria : ReportBase
    {
        public ReportName ReportNameType { get; set; }
    }
}
