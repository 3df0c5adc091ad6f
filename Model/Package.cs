namespace Model
{
    /// <summary>
    /// The masters a screen loads at once for its lists: each one chosen comes back as a table of its own.
    /// </summary>
    public class Package
    {
        public bool Client { get; set; }

        public bool OnlyClient { get; set; }

        public bool Branch { get; set; }

        public bool Family { get; set; }

        public bool ClientStatus { get; set; }

        public bool CustomerStatus { get; set; }

        public bool FeeMaster { get; set; }

        public bool GroupMaster { get; set; }

        public bool CustomerCategory { get; set; }

        public bool CustomerOccupation { get; set; }

        public bool BankAccountType { get; set; }

        public bool BillingFrequency { get; set; }

        public bool SMSDetails { get; set; }

        public bool Remissier { get; set; }

        public bool POA { get; set; }

        public bool Document { get; set; }

        public bool Dispatch { get; set; }

        public bool AnnualIncome { get; set; }

        public bool RiskCategory { get; set; }

        public bool StateMaster { get; set; }

        public bool BankMaster { get; set; }

        public bool CoparcenerMaster { get; set; }

        public bool AadhaarNonUpdationReasonMaster { get; set; }
    }
}
