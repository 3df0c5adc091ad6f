namespace Model.Utility
{
    /// <summary>
    /// A client's Spice POA flag here and in LD; an unmatched one (CMATCHUnMATCH "U") is updated in LD.
    /// </summary>
    public class modClientSpicePOAVerification
    {
        /// <summary>
        /// Only rows marked "U" are updated in LD; other values are left as they are.
        /// </summary>
        public string CMATCHUnMATCH { get; set; }

        public string CBOID { get; set; }

        public string CLDFIRMNUMBER { get; set; }

        public string NDPSPICEPOA { get; set; }

        public string NLDSPICEPOA { get; set; }
    }
}
