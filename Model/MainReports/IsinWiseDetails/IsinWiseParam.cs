namespace Model.MainReports.IsinWiseDetails
{
    /// <summary>
    /// The criteria of the ISIN-wise holding and transactions.
    /// </summary>
    public class IsinWiseParam : ReportBase
    {
        public string UDSRTA { get; set; }

        public bool IsAllHolding { get; set; }
    }
}
