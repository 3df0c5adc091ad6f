namespace Model.MISReports.ClientStatus
{
    /// <summary>
    /// The client account status: the file to load, and the PAN and holder to look up.
    /// </summary>
    public class modClientAccountStatus
    {
        public string Action { get; set; }
        public string cFileName { get; set; }
        public string cHolder { get; set; }
        public string cPANNo { get; set; }
    }
}
