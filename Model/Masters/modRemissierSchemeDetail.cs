namespace Model.Masters
{
    /// <summary>
    /// A remissier scheme: its sharing of the charges, with the fee-wise breakup in the file the form writes.
    /// </summary>
    public class modRemissierSchemeDetail
    {
        public string Action { get; set; }

        public string RemifeesCode { get; set; }

        public string RemifeesDescription { get; set; }

        public double FixedAmount { get; set; }

        public double MinAmount { get; set; }

        public double MaxAmount { get; set; }

        public double Percent { get; set; }

        public string SharingOnNet { get; set; }

        public string IndividualBreakup { get; set; }

        public string FileName { get; set; }
    }
}
