using System;

namespace Model
{
    /// <summary>
    /// The bill of a client that the client-wise bill screen shows: the bill number and the period it covers.
    /// </summary>
    public class modClientWiseBill
    {
        public string CCLIENTBOID { get; set; }

        public long NBILLNO { get; set; }

        public DateTime? DBILLDATE { get; set; }

        public DateTime? Dstarttransactiondate { get; set; }

        public DateTime? Dendtransactiondate { get; set; }
    }
}
