using System;

namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the cash and bank register: the period, the account and the branch.
    /// </summary>
    public class modCashBankRegisterParam
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public string CACCOUNTCODE { get; set; }

        public string BranchCode { get; set; }
    }
}
