using System;

namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the client-wise combined holding, transaction and finance report.
    /// </summary>
    public class modTransactionHoldingFinanceParam : ReportBase
    {
        public bool BISHOLDING { get; set; }

        public bool BISTRANSACTION { get; set; }

        public bool BISFINANCE { get; set; }

        public bool BISNSDL { get; set; }

        public DateTime? DTRANSFROMDATE { get; set; }

        public DateTime? DTRANSTODATE { get; set; }

        public int FinancialDrCr { get; set; }

        public string CFINANCIALCONDITION { get; set; }

        public decimal CFINANCIALVALUE { get; set; }

        public bool BUNBILLEDCLIENT { get; set; }

        public bool BISBOUNCE { get; set; }

        public DateTime? DBOUNCEFROM { get; set; }

        public DateTime? DBOUNCETO { get; set; }
    }
}
