namespace Model.Masters
{
    /// <summary>
    /// The criteria of the client information screen: the client and the parts of its record to show.
    /// </summary>
    public class modClientInformation
    {
        public string ClientBOID { get; set; }

        public bool IsHolding { get; set; }

        public bool IsTransaction { get; set; }

        public bool IsLedgerBalance { get; set; }

        public bool IsInstruction { get; set; }

        public bool IsFees { get; set; }

        public bool IsSignature { get; set; }

        public bool IsDemat { get; set; }

        public bool IsRemat { get; set; }

        public string FinancialYear { get; set; }
    }
}
