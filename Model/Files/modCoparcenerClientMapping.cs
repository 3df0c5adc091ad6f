namespace Model.Files
{
    /// <summary>
    /// A coparcener or member of an HUF client's account, as the mapping file carries it.
    /// </summary>
    public class modCoparcenerClientMapping
    {
        public string CCLIENTID { get; set; }

        public string CCOPARCENERID { get; set; }

        public string CADDORDEL { get; set; }

        public string CCOPERCENERNAME { get; set; }

        public string CGENDER { get; set; }

        /// <summary>
        /// The date of birth as "yyyyMMdd".
        /// </summary>
        public string DDOB { get; set; }

        public string CRELATIONOFKARTA { get; set; }

        public string CWHETHERCORMEM { get; set; }
    }
}
