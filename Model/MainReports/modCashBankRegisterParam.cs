namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the cash and bank register: the period, the account and the branch.
    /// </summary>
    public class modCashBankRegisterParam : ReportBase
    {
        public string CACCOUNTCODE { get; set; }
    }
}
