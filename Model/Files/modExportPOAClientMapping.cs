namespace Model.Files
{
    /// <summary>
    /// The criteria of the export of the client-POA mappings: the file written.
    /// </summary>
    public class modExportPOAClientMapping
    {
        public string DPID { get; set; }

        public string FileName { get; set; }
    }
}
