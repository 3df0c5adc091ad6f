namespace Model.Masters.POA
{
    /// <summary>
    /// The POA links of a client, listed in the file the form writes.
    /// </summary>
    public class modPOAMaster
    {
        public string ACTION { get; set; }

        public string CBOID { get; set; }

        public string CClientRefNo { get; set; }

        public string FileName { get; set; }
    }
}
