namespace Model.Masters.ViewDetails
{
    /// <summary>
    /// What the RTA list is searched by: RTA code or name, ISIN or its name.
    /// </summary>
    public class modRTAMaster
    {
        public string CRTACODE { get; set; }

        public string CRTANAME { get; set; }

        public string CISINCODE { get; set; }

        public string CISINNAME { get; set; }
    }
}
