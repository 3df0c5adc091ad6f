namespace Model.MainReports.ClientWiseDetails
{
    /// <summary>
    /// The criteria of the PAN-wise holding and transaction statements.
    /// </summary>
    public class modPANwiseHoldingCriteria : ReportBase
    {
        public string PANDetails { get; set; }
    }
}
