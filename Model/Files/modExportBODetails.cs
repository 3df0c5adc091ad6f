namespace Model.Files
{
    /// <summary>
    /// The criteria of the export of beneficial owners' (clients') details: the category of clients and the file written.
    /// </summary>
    public class modExportBODetails
    {
        public string BOCategory { get; set; }

        public string DPID { get; set; }

        public string FileName { get; set; }

        public string ServerOutputPath { get; set; }

        public string LocalOutputPath { get; set; }
    }
}
