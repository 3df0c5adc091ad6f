namespace Model.Masters.Slipbook
{
    /// <summary>
    /// The slip book, or the slip, whose details are looked up.
    /// </summary>
    public class modSlipBookInfo
    {
        public string CSLIPBOOKTAG { get; set; }

        public string CSLIPBOOK { get; set; }

        public string CSERIALNOPFX { get; set; }

        public long? NBOOKNO { get; set; }

        public long? NSTARTSLIP { get; set; }

        public long? NENDSLIP { get; set; }

        public long? NSLIPNO { get; set; }
    }
}
