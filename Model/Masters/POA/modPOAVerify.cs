namespace Model.Masters.POA
{
    /// <summary>
    /// The client POA links to verify or unverify, listed in the file the form writes.
    /// </summary>
    public class modPOAVerify
    {
        public Model.Settings.ApproveType type { get; set; }

        public string ACTION { get; set; }

        public string FileName { get; set; }
    }
}
