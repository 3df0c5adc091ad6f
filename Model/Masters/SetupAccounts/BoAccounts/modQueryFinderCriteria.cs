namespace Model.Masters.SetupAccounts.BoAccounts
{
    /// <summary>
    /// The client category the query finder lists, or leaves out.
    /// </summary>
    public class modQueryFinderCriteria
    {
        public int NCATEGORY { get; set; }

        public bool BNEGATION { get; set; }

        public bool BACTIVECLIENTS { get; set; }
    }
}
