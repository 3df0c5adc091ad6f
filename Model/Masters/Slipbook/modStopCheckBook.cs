namespace Model.Masters.Slipbook
{
    /// <summary>
    /// The slips of a client to stop, listed in the file the form writes.
    /// </summary>
    public class modStopCheckBook
    {
        public string ClientID { get; set; }

        public string CFILENAME { get; set; }
    }
}
