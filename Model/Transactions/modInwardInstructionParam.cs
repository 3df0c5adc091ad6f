using System;

namespace Model.Transactions
{
    /// <summary>
    /// The criteria of the inward instructions report: the period, the slip book tags and the instruction types.
    /// </summary>
    public class modInwardInstructionParam
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string CSLIPBOOKTAG { get; set; }
        public string CFILETYPES { get; set; }
    }
}
