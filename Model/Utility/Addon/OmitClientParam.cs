namespace Model.Utility.Addon
{
    /// <summary>
    /// The clients to list for omitting from bills and statements, and the file of flags to save.
    /// </summary>
    public class OmitClientParam
    {
        public string GROUPCODE { get; set; }

        public string BranchCode { get; set; }

        public string FromFamilyCode { get; set; }

        public string ToFamilyCode { get; set; }

        /// <summary>
        /// Passed as given; its content is not checked here.
        /// </summary>
        public string FilterString { get; set; }

        /// <summary>
        /// A file name only; the flags themselves do not travel in this object.
        /// </summary>
        public string FileName { get; set; }
    }
}
