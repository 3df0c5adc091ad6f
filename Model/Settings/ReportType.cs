namespace Model.Settings
{
    public enum ReportType
    {
        None,
        Pdf,
        PrinterFriendlyPDF,
        REPORTCLIENT,
        REPORTFAMILY,
        Txt
    }
}
