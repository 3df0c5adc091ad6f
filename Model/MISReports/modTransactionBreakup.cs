using System;

namespace Model.MISReports
{
    /// <summary>
    /// One bill of a client in the transaction breakup, for its bill summary.
    /// </summary>
    public class modTransactionBreakup
    {
        public long NBILLNUMBER { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int NFEESCODE { get; set; }
        public string CBOID { get; set; }
    }
}
