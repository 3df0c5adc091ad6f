using System;

namespace Model.Masters
{
    /// <summary>
    /// A valuation slab of a BSDA fee code: the holding and debt valuation range and its charge.
    /// </summary>
    public class modBSDAMaster
    {
        public long NVALUTIONFROM { get; set; }

        public long NVALUATIONTO { get; set; }

        public long NDEBTVALUTIONFROM { get; set; }

        public long NDEBTVALUATIONTO { get; set; }

        public double NCHARGES { get; set; }

        public DateTime DSTARTDATE { get; set; }

        public DateTime DENDDATE { get; set; }
    }
}
