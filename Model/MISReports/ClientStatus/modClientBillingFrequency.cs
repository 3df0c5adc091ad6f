namespace Model.MISReports.ClientStatus
{
    /// <summary>
    /// A billing frequency whose clients are listed.
    /// </summary>
    public class modClientBillingFrequency
    {
        public int NBILLFREQUENCY { get; set; }
    }
}
