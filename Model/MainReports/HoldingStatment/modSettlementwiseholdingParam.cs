namespace Model.MainReports.HoldingStatment
{
    /// <summary>
    /// The criteria of the settlement-wise holding.
    /// </summary>
    public class modSettlementwiseholdingParam : ReportBase
    {
        public bool BISCLOSINGDATE { get; set; }

        public string CMARKETCODE { get; set; }

        public string CFROMSETTLEMENT { get; set; }

        public string CTOSETTLEMENT { get; set; }
    }
}
