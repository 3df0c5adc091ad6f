namespace Model.Transactions
{
    /// <summary>
    /// The pledgee's invocation confirmation file.
    /// </summary>
    public class modInvocationConfirmation
    {
        public string ClientID { get; set; }

        /// <summary>
        /// A file name only; the file itself does not travel in this object.
        /// </summary>
        public string CFILENAME { get; set; }
    }
}
