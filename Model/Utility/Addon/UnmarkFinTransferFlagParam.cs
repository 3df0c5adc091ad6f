namespace Model.Utility.Addon
{
    /// <summary>
    /// The clients whose financial transfer flag is listed (set or not, by the report) and the file of flags to save.
    /// </summary>
    public class UnmarkFinTransferFlagParam
    {
        public string BranchCode { get; set; }

        /// <summary>
        /// The report picks whether clients with the flag set or not set are listed.
        /// </summary>
        public Settings.ReportName ReportName { get; set; }

        public string FileName { get; set; }
    }
}
