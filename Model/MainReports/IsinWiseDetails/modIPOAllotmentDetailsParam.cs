namespace Model.MainReports.IsinWiseDetails
{
    /// <summary>
    /// The criteria of the IPO allotment details.
    /// </summary>
    public class modIPOAllotmentDetailsParam : ReportBase
    {
        public string CISINCODE { get; set; }
    }
}
