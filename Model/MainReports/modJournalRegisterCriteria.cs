using System;

namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the journal register: the voucher dates and numbers, the filter and the sort order.
    /// </summary>
    public class modJournalRegisterCriteria
    {
        public DateTime? DFROMJVDATE { get; set; }

        public DateTime? DTOJVDATE { get; set; }

        public string BranchCode { get; set; }

        public string CFROMJVCODE { get; set; }

        public string CTOJVCODE { get; set; }

        public int NJVFILTER { get; set; }

        public int NSORTORDER { get; set; }
    }
}
