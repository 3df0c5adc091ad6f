namespace Model.Files
{
    /// <summary>
    /// A client's POA registered with a clearing member for Spice: the line exported and its response.
    /// </summary>
    public class modSpicePOAReg
    {
        public string CCMBPID { get; set; }

        public string CBOID { get; set; }

        public string CPOAID { get; set; }

        public long NBATCHNO { get; set; }

        public long NLINENUMBER { get; set; }

        public long NINTERNALINSTID { get; set; }

        public long NORDERNO { get; set; }
    }
}
