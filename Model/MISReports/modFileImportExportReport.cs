using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the files imported report.
    /// </summary>
    public class modFileImportExportReport
    {
        public DateTime DFROMDATE { get; set; }
        public DateTime DTODATE { get; set; }
        public string FileType { get; set; }
    }
}
