namespace Model.Utility.Ld_Demat
{
    /// <summary>
    /// The LD back office and period whose demat entries are updated or deleted; the period is the report's.
    /// </summary>
    public class LdDematUpdateparam : MainReports.ReportBase
    {
        public string LDConnectionString { get; set; }

        public string LDFirmNumber { get; set; }

        public string CFileName { get; set; }

        /// <summary>
        /// The delete option is passed as text; its values are not fixed here.
        /// </summary>
        public string LDDeleteOptionType { get; set; }
    }
}
