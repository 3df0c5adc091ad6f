/*
 * Holds the settlement-wise holding criteria as plain properties. These are a period, a market
 * code with a settlement range, and client filters by picked clients, names and codes.
 */
using System;

namespace Model.MainReports.HoldingStatment
{
    /// <summary>
    /// The criteria of the settlement-wise holding.
    /// </summary>
    public class modSettlementwiseholdingParam
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        /// <summary>
        /// BISCLOSINGDATE is a plain flag, false until set, kept apart from the two nullable dates.
        /// </summary>
        public bool BISCLOSINGDATE { get; set; }

        public string CMARKETCODE { get; set; }

        /// <summary>
        /// The settlement range is two strings, and nothing here orders or checks them.
        /// </summary>
        public string CFROMSETTLEMENT { get; set; }

        public string CTOSETTLEMENT { get; set; }

        public string UDSClients { get; set; }

        public string FromName { get; set; }

        public string ToName { get; set; }

        public string FromClientCode { get; set; }

        public string ToClientCode { get; set; }
    }
}
