/*
 * Report kinds; None is zero and the default, AnnualReportFormat is ten.
 */
namespace Model.Settings
{
    public enum ReportType
    {
        None,
        Normal,
        Pdf,
        Txt,
        PrinterFriendlyPDF,
        REPORTCLIENT,
        REPORTFAMILY,
        PERIODIC,
        PASSBOOK,
        StatementOfCharge,
        AnnualReportFormat
    }
}
