namespace Model.Masters.ViewDetails
{
    /// <summary>
    /// A settlement: clearing corporation, market and number.
    /// </summary>
    public class modSettlementMaster
    {
        public string CCCID { get; set; }

        public string CMARKETCODE { get; set; }

        public string CSETTLEMENTNO { get; set; }
    }
}
