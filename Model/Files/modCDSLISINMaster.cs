namespace Model.Files
{
    /// <summary>
    /// An ISIN of the CDSL ISIN master.
    /// </summary>
    public class modCDSLISINMaster
    {
        public string CISINCODE { get; set; }

        public string CISINNAME { get; set; }

        public string CSECURITYSTATUS { get; set; }

        public string CSECURITYSTATUSDESC { get; set; }
    }
}
