namespace Model.Utility
{
    /// <summary>
    /// A CDSL DP and client pair, with the action (Add, Edit, Delete) to apply to it.
    /// </summary>
    public class modSpecificDpClientCharges
    {
        public string CACTION { get; set; }

        public string CCDSLDPID { get; set; }

        public string CCLIENTBOID { get; set; }

        public string CROWID { get; set; }
    }
}
