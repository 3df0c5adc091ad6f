using System;

namespace Model.Transactions.BillDataGeneration
{
    /// <summary>
    /// The bill run's date and options, and the obligation bill's period and client.
    /// </summary>
    public class BillPreparationParam
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public int nBillFrequency { get; set; }

        public bool bStOnNet { get; set; }

        public bool bIsBSDA { get; set; }

        public string CCLIENTBOID { get; set; }

        public int NROUNDOFF { get; set; }

        public string cServerOutputPath { get; set; }

        public string cLocalOutputPath { get; set; }
    }
}
