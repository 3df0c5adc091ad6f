/*
 * Holds the ageing analysis's criteria and a file name as plain auto-properties; none of them is
 * checked or derived from another.
 */
using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the debtors / creditors ageing analysis, and the file of accounts to freeze.
    /// </summary>
    public class modDebitorsAgeingParam
    {
        public bool ISNORMAL { get; set; }
        public Settings.ReportType ReportType { get; set; }
        public DateTime FromDate { get; set; }
        /// <summary>
        /// The three NNETFINALDRCR values are separate ints with no order enforced here; each
        /// defaults to zero.
        /// </summary>
        public int NNETFINALDRCR1 { get; set; }
        public int NNETFINALDRCR2 { get; set; }
        public int NNETFINALDRCR3 { get; set; }
        public string CRDR { get; set; }
        public string BranchCode { get; set; }
        public string FromClientCode { get; set; }
        public string ToClientCode { get; set; }
        public string FromFamilyCode { get; set; }
        public string ToFamilyCode { get; set; }
        public string FromFamilyName { get; set; }
        public string ToFamilyName { get; set; }
        public string UDSClients { get; set; }
        public decimal NCURRBALANCE { get; set; }
        public bool IsPreviousYear { get; set; }
        /// <summary>
        /// Both this date and DMARKETRATEDATE are non-nullable, so an unset one reads as
        /// DateTime.MinValue rather than as missing.
        /// </summary>
        public DateTime DHOLDINGDATE { get; set; }
        public DateTime DMARKETRATEDATE { get; set; }
        public string CFILENAME { get; set; }
    }
}
