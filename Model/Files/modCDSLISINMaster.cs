namespace Model.Files
{
    /// <summary>
    /// A security of CDSL's ISIN master file.
    /// </summary>
    public class modCDSLISINMaster
    {
        public string CISINCODE { get; set; }

        public string CISINNAME { get; set; }

        public string CSECURITYSTATUS { get; set; }

        public string CSECURITYSTATUSDESC { get; set; }
    }
}
