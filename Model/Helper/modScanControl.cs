namespace Model.Helper
{
    /// <summary>
    /// A client's scanned signature to be saved.
    /// </summary>
    public class modScanControl
    {
        public string cAction { get; set; }

        public string cBOID { get; set; }

        public string cDPRefNo { get; set; }

        public string cFileName { get; set; }
    }
}
