/*
 * Holds the combined report's criteria as plain properties with no logic. These are flags for
 * which sections to include, a transaction period kept apart from the main period, a financial
 * filter, the client selection, unbilled and bounced-mail filters, and the report type. Each flag
 * starts false and each nullable date starts null.
 */
using System;
using Model.Settings;

namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the client-wise combined holding, transaction and finance report.
    /// </summary>
    public class modTransactionHoldingFinanceParam
    {
        public bool BISHOLDING { get; set; }

        public bool BISTRANSACTION { get; set; }

        public bool BISFINANCE { get; set; }

        public bool BISNSDL { get; set; }

        public DateTime? DTRANSFROMDATE { get; set; }

        public DateTime? DTRANSTODATE { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        /// <summary>
        /// FinancialDrCr is an int and CFINANCIALVALUE a non-nullable decimal, so both read 0 when
        /// unset.
        /// </summary>
        public int FinancialDrCr { get; set; }

        public string CFINANCIALCONDITION { get; set; }

        public decimal CFINANCIALVALUE { get; set; }

        public string BranchCode { get; set; }

        public string FromFamilyCode { get; set; }

        public string ToFamilyCode { get; set; }

        public string GROUPCODE { get; set; }

        public string UDSClients { get; set; }

        public string FromName { get; set; }

        public string ToName { get; set; }

        public string FromClientCode { get; set; }

        public string ToClientCode { get; set; }

        public bool BUNBILLEDCLIENT { get; set; }

        public bool BISBOUNCE { get; set; }

        /// <summary>
        /// The bounce dates are nullable and stand apart from BISBOUNCE, so setting one does not
        /// set the other.
        /// </summary>
        public DateTime? DBOUNCEFROM { get; set; }

        public DateTime? DBOUNCETO { get; set; }

        public ReportType ReportType { get; set; }
    }
}
