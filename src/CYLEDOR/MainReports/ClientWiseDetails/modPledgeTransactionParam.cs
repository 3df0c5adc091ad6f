/*
 * Carries the pledge statement's criteria as plain settable properties with no checks, so whatever
 * the caller sets, including empty or reversed ranges, is kept as given.
 */
using System;

namespace CYLEDOR.MainReports.ClientWiseDetails
{
    /// <summary>
    /// The criteria of the pledge transaction statement.
    /// </summary>
    public class modPledgeTransactionParam
    {
        /// <summary>
        /// Both dates are nullable, so either may stay unset as null instead of holding a default
        /// date.
        /// </summary>
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public bool EntireClient { get; set; }

        public string BranchCode { get; set; }

        public string FromFamilyCode { get; set; }

        public string ToFamilyCode { get; set; }

        public string GROUPCODE { get; set; }

        public string UDSClients { get; set; }

        public string FromName { get; set; }

        public string ToName { get; set; }

        public string FromClientCode { get; set; }

        public string ToClientCode { get; set; }
    }
}
