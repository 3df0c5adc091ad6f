/*
 * Holds the holding-type-wise holding criteria as plain properties with no logic.
 */
using System;

namespace Model.MainReports.HoldingStatment
{
    /// <summary>
    /// The criteria of the holding-type-wise holding.
    /// </summary>
    public class HoldingTypeWiseParam
    {
        /// <summary>
        /// DHOLDINGDATE is a non-nullable DateTime. If it is never set it holds DateTime.MinValue
        /// rather than null, unlike DMARKETDATE.
        /// </summary>
        public DateTime DHOLDINGDATE { get; set; }

        public DateTime? DMARKETDATE { get; set; }

        public string CBOID { get; set; }

        public string BranchCode { get; set; }

        public string FromFamilyCode { get; set; }

        public string ToFamilyCode { get; set; }

        public string CISINCODE { get; set; }

        public string CHOLDINGTYPEARR { get; set; }
    }
}
