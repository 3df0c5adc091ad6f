using System;
namespace Model.Utility
{
    /// <summary>
    /// A charge set for one client of a charge scheme, with the action (Add, Edit, Delete) to apply to it.
    /// </summary>
    public class modClientSpecificCharges
    {
        public string CACTION { get; set; }

        public string CFEESMAINCODE { get; set; }

        public int NFEESCODE { get; set; }

        public string CDPID { get; set; }

        public string CCLIENTBOID { get; set; }

        public decimal NCHARGES { get; set; }

        public DateTime DCHARGESTARTDATE { get; set; }

        public DateTime DCHARGEENDDATE { get; set; }
    }
}
