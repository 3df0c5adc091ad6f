using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the PMLA report on income and value of transactions.
    /// </summary>
    public class modPMLAIncomeValueTranParam
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string BranchCode { get; set; }
        public string GROUPCODE { get; set; }
        public string FromFamilyCode { get; set; }
        public string ToFamilyCode { get; set; }
    }
}
