/*
 * Bundles status, report name, an execution date range, branch, region, slip, settlement, client
 * and maker filters for the status report.
 */
using System;

namespace Model.Transactions
{
    /// <summary>
    /// The criteria of the instruction status report.
    /// </summary>
    public class modInstructionStatus
    {
        public int NINSTRUCTIONSTATUS { get; set; }

        public Model.Settings.ReportName ReportName { get; set; }

        /// <summary>
        /// Non-nullable dates: an unset bound is DateTime.MinValue, not null.
        /// </summary>
        public DateTime DFROMEXECUTIONDATE { get; set; }

        public DateTime DTOEXECUTIONDATE { get; set; }

        public string CBRANCHCODE { get; set; }

        public string CREGIONCODE { get; set; }

        /// <summary>
        /// Slip bounds arrive as prefix and number strings, in from and to pairs.
        /// </summary>
        public string FROMSLIPPX { get; set; }

        public string FROMSLIP { get; set; }

        public string TOSLIPPX { get; set; }

        public string TOSLIP { get; set; }

        public string SETTLENO { get; set; }

        public string FromClientCode { get; set; }

        public string ToClientCode { get; set; }

        public string CMAKER { get; set; }
    }
}
