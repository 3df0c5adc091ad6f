namespace Model.Utility.Addon
{
    /// <summary>
    /// A debit/credit note or journal import: the document type, the file in and the report out, or the range of vouchers to delete.
    /// </summary>
    public class ImportDrCrNoteParam
    {
        public string CDOCUMENT { get; set; }

        public string CFILENAME { get; set; }

        public string ReportFileName { get; set; }

        public string NSTARTVOUCHERNO { get; set; }

        public string NENDVOUCHERNO { get; set; }
    }
}
