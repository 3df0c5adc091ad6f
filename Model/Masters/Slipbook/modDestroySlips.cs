namespace Model.Masters.Slipbook
{
    /// <summary>
    /// The slip books of a kind to destroy, listed in the file the form writes.
    /// </summary>
    public class modDestroySlips
    {
        public string CSLIPBOOKTAG { get; set; }

        public string CFILENAME { get; set; }
    }
}
