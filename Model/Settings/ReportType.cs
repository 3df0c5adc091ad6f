namespace Model.Settings
{
    public enum ReportType
    {
        None,
        Normal,
        Pdf,
        PrinterFriendlyPDF,
        Txt
    }
}
