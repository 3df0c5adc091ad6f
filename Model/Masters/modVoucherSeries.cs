using System;

namespace Model.Masters
{
    /// <summary>
    /// A voucher series to add, edit or delete: its code, branch, kind and numbering.
    /// </summary>
    public class modVoucherSeries
    {
        public string action { get; set; }

        public string CSERIESCODE { get; set; }

        public string CSERIESDESCRIPTION { get; set; }

        public string CBRANCHCODE { get; set; }

        public string CSERIESTAG { get; set; }

        public string CSERIESTYPE { get; set; }

        public string CSERIESMONTH { get; set; }

        public DateTime? DSERIESDATE { get; set; }

        public long NLASTSERIESNO { get; set; }

        public int NCORRELATE { get; set; }

        public string CBANKCODE { get; set; }
    }
}
