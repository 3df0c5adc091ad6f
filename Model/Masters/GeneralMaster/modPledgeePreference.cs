namespace Model.Masters.GeneralMaster
{
    /// <summary>
    /// A pledgee account and its preference.
    /// </summary>
    public class modPledgeePreference
    {
        public string CACTION { get; set; }

        public string CPLEDGEEDPID { get; set; }

        public string CPLEDGEEBOID { get; set; }

        public string CPLEDGEEBONAME { get; set; }

        public int NPREFERENCE { get; set; }
    }
}
