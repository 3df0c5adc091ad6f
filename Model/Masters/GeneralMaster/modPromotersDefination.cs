namespace Model.Masters.GeneralMaster
{
    /// <summary>
    /// A promoter client, with the ISINs in the file the form writes.
    /// </summary>
    public class modPromotersDefination
    {
        public string CACTION { get; set; }

        public string CCLIENTBOID { get; set; }

        public string CFILENAME { get; set; }
    }
}
