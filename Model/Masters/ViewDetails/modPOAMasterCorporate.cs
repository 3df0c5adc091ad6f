namespace Model.Masters.ViewDetails
{
    /// <summary>
    /// A corporate POA: its id and whether it is verified.
    /// </summary>
    public class modPOAMasterCorporate
    {
        public string CPOAID { get; set; }

        public string CLDVERIFY { get; set; }
    }
}
