using System;

namespace Model.Masters.GeneralMaster
{
    /// <summary>
    /// An ISIN excluded from the rates for a period.
    /// </summary>
    public class modISINRateExclude
    {
        public string CSTATUS { get; set; }

        public int NTRANNO { get; set; }

        public string CISINCODE { get; set; }

        public DateTime DSTARTDATE { get; set; }

        public DateTime DENDDATE { get; set; }
    }
}
