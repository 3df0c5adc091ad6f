namespace Model.Masters
{
    /// <summary>
    /// A region office as the region master screen adds, edits or deletes it.
    /// </summary>
    public class modRegionMaster
    {
        public string Action { get; set; }

        public string CROCODE { get; set; }

        public string CRONAME { get; set; }

        public string CADDRESS1 { get; set; }

        public string CADDRESS2 { get; set; }

        public string CADDRESS3 { get; set; }

        public string CSTATE { get; set; }

        public string CCITY { get; set; }

        public string CPIN { get; set; }

        public string CZOCODE { get; set; }
    }
}
