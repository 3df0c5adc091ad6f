namespace Model.Utility
{
    /// <summary>
    /// A user's profile: sorting, directories and display options.
    /// </summary>
    public class modProfileSetup
    {
        public string CUSERID { get; set; }

        public long NMASTERSORTING { get; set; }

        public string NREPORTSORTING { get; set; }

        public string CDOWNLOADDIRECTORY { get; set; }

        public string CSHOWINSTDET { get; set; }

        public string CAUTOSAVE { get; set; }

        public string CEXPORTDIRECTORY { get; set; }
    }
}
