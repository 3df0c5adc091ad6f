namespace Model.MainReports.ClientWiseDetails
{
    /// <summary>
    /// The criteria of the client-wise interest calculation.
    /// </summary>
    public class modInterestCalculationParam : ReportBase
    {
    }
}
