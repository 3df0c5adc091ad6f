using System;

namespace Model.Transactions.BillDataGeneration
{
    /// <summary>
    /// The criteria of the bill preparation and of the obligation bill reports.
    /// </summary>
    public class BillPreparationParam
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public string CCLIENTBOID { get; set; }

        public int NROUNDOFF { get; set; }

        public int nBillFrequency { get; set; }

        public bool bStOnNet { get; set; }

        public bool bIsBSDA { get; set; }

        public string cServerOutputPath { get; set; }

        public string cLocalOutputPath { get; set; }
    }
}
