using System;

namespace Model.Transactions
{
    /// <summary>
    /// The period of the instructions to scan.
    /// </summary>
    public class InstructionsScanParam
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }
    }
}
