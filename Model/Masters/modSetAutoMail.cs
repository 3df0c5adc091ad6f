namespace Model.Masters
{
    /// <summary>
    /// The automatic mailing of reports to a client, saved from the file the form writes.
    /// </summary>
    public class modSetAutoMail
    {
        public string Action { get; set; }

        public string CCLIENTBOID { get; set; }

        public string FileName { get; set; }
    }
}
