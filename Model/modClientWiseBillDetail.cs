using System;

namespace Model
{
    /// <summary>
    /// A line of a client's bill that the screen opens: the transactions behind one fee of the bill.
    /// </summary>
    public class modClientWiseBillDetail
    {
        public string CBOID { get; set; }

        public long NBILLNO { get; set; }

        public int NFEESCODE { get; set; }

        public DateTime? DSTSRTBILLDATE { get; set; }

        public DateTime? DBILLDATE { get; set; }
    }
}
