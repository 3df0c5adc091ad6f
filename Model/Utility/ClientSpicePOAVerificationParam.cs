namespace Model.Utility
{
    /// <summary>
    /// The LD back office whose clients' Spice POA flags are verified.
    /// </summary>
    public class ClientSpicePOAVerificationParam
    {
        /// <summary>
        /// Holds the LD back office's connection string; avoid logging this object.
        /// </summary>
        public string cLDConnectString { get; set; }

        public string CLDFIRMNUMBER { get; set; }
    }
}
