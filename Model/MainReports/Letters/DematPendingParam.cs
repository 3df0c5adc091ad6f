using System;

namespace Model.MainReports.Letters
{
    /// <summary>
    /// Criteria of the pending demat letters: DRN and ISIN ranges, valuation, and requests pending for some days as on a date.
    /// </summary>
    public class DematPendingParam : ReportBase
    {
        public string CFrDRNNO { get; set; }
        public string CToDRNNO { get; set; }
        public string CFrISINNO { get; set; }
        public string CToISINNO { get; set; }
        public bool CHKVALUATION { get; set; }
        public bool ISPERIOD { get; set; }
        public int NPREVIOUSDAYS { get; set; }
        public DateTime? DPERIODDATE { get; set; }
    }
}
