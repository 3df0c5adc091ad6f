namespace Model.Masters.ViewDetails
{
    /// <summary>
    /// The ISIN to show.
    /// </summary>
    public class modISINMaster
    {
        public string CISINCODE { get; set; }
    }
}
