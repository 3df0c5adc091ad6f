namespace Model.Utility.Addon
{
    /// <summary>
    /// The LD back office to verify the client accounts against, and the file of codes to update them from.
    /// </summary>
    public class ClientAccountVerificationParam
    {
        public string cLDConnectString { get; set; }

        public string CLDFIRMNUMBER { get; set; }

        public string CFILENAME { get; set; }

        public bool ISUPDATEXISTINGLDCODE { get; set; }
    }
}
