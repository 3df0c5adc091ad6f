using System;

namespace Model.MISReports
{
    /// <summary>
    /// The figures of the networth calculator.
    /// </summary>
    public class NetworthCalculatorparam
    {
        public DateTime AsONDate { get; set; }
        public decimal NetworthofCompany { get; set; }
        public decimal AllowedNetworth { get; set; }
    }
}
