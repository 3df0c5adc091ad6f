using System;

namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the bank statement: the account and the period.
    /// </summary>
    public class modBankStatement
    {
        public DateTime? DSTARTDATE { get; set; }

        public DateTime? DENDDATE { get; set; }

        public string CACCOUNTCODE { get; set; }
    }
}
