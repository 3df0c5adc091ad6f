using System;

namespace Model.Transactions.Demat
{
    /// <summary>
    /// The period of the demat rejection report.
    /// </summary>
    public class modDematRejectionReport
    {
        public DateTime? DFROMDATE { get; set; }

        public DateTime? DTODATE { get; set; }
    }
}
