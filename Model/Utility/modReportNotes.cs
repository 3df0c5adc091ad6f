namespace Model.Utility
{
    /// <summary>
    /// One line of the notes printed on the reports.
    /// </summary>
    public class modReportNotes
    {
        public string Note { get; set; }
    }
}
