namespace Model.MainReports.ClientWiseDetails
{
    /// <summary>
    /// The criteria of the client-wise bill summary, by client or by family.
    /// </summary>
    public class BillSummaryParam : ReportBase
    {
        public bool IsClientList { get; set; }
    }
}
