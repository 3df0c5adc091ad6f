namespace CYLEDOR.MainReports.ClientWiseDetails
{
    /// <summary>
    /// The criteria of the pledge transaction statement.
    /// </summary>
    public class modPledgeTransactionParam : Model.MainReports.ReportBase
    {
    }
}
