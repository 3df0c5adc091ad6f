/*
 * Holds the category-wise holding criteria as plain properties with no logic. These are a period,
 * the picked clients, client name and code ranges, an RTA/ISIN/DRN code range and the categories.
 */
using System;

namespace Model.MainReports.HoldingStatment
{
    /// <summary>
    /// The criteria of the category-wise holding.
    /// </summary>
    public class modCategoryWiseHoldingparam
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        /// <summary>
        /// CheckValue is a plain flag that reads false until set.
        /// </summary>
        public bool CheckValue { get; set; }

        public string UDSClients { get; set; }

        public string FromName { get; set; }

        public string ToName { get; set; }

        public string FromClientCode { get; set; }

        public string ToClientCode { get; set; }

        public string FromRtaIsinDrnCode { get; set; }

        public string ToRtaIsinDrnCode { get; set; }

        public string Categories { get; set; }
    }
}
