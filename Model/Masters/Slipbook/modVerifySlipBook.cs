namespace Model.Masters.Slipbook
{
    /// <summary>
    /// The issued slip books to verify, listed in the file the form writes.
    /// </summary>
    public class modVerifySlipBook
    {
        public string CFILENAME { get; set; }
    }
}
