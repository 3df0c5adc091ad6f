using System;

namespace Model.Transactions
{
    /// <summary>
    /// The freezes or unfreezes to verify (or unverify) from an execution date on.
    /// </summary>
    public class modFreezeUnfreezeParam
    {
        public int NFILETYPE { get; set; }

        public DateTime? DEXECUTEDATE { get; set; }

        public bool ISVERIFY { get; set; }
    }
}
