using System;

namespace Model.Files
{
    /// <summary>
    /// An export of demat, remat or pledge requests to a file.
    /// </summary>
    public class TempExportDematRemat
    {
        public modTypes.ImportTypes ExportType { get; set; }

        public DateTime EntryDate { get; set; }

        public int FileType { get; set; }

        public string FileName { get; set; }
    }
}
