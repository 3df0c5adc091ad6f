using System;

namespace Model.MISReports
{
    /// <summary>
    /// The period of the client charges bifurcation.
    /// </summary>
    public class ClientChargesBifurcationParam
    {
        /// <summary>
        /// FromDate and ToDate bound the period; no order between them is enforced here.
        /// </summary>
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }
}
