namespace Model.Masters
{
    /// <summary>
    /// A zonal office as the zonal master screen adds, edits or deletes it.
    /// </summary>
    public class modZonalMaster
    {
        public string Action { get; set; }

        public string CZOCODE { get; set; }

        public string CZONAME { get; set; }

        public string CADDRESS1 { get; set; }

        public string CADDRESS2 { get; set; }

        public string CADDRESS3 { get; set; }

        public string CSTATE { get; set; }

        public string CCITY { get; set; }

        public string CPIN { get; set; }
    }
}
