namespace Model.MISReports
{
    /// <summary>
    /// The request for the clients sharing a mobile number, e-mail address or PAN.
    /// </summary>
    public class modClientDuplicationValues
    {
    }
}
