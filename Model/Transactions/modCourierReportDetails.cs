using System;

namespace Model.Transactions
{
    /// <summary>
    /// The criteria of the courier documents report.
    /// </summary>
    public class modCourierReportDetails
    {
        public string cType { get; set; }

        public string Cdocumenttype { get; set; }

        public string cDocType { get; set; }

        public string cStatus { get; set; }

        public DateTime? dtFrDate { get; set; }

        public DateTime? dtToDate { get; set; }
    }
}
