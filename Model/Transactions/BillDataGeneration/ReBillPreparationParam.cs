using System;

namespace Model.Transactions.BillDataGeneration
{
    /// <summary>
    /// The bill date and options a bill run is done again with.
    /// </summary>
    public class ReBillPreparationParam
    {
        public DateTime? FromDate { get; set; }

        public int nBillFrequency { get; set; }

        public bool bStOnNet { get; set; }

        public string ReportFileName { get; set; }

        public string cServerOutputPath { get; set; }

        public string cLocalOutputPath { get; set; }
    }
}
