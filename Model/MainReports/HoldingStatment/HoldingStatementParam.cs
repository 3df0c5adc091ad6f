/*
 * Holds the branch-wise and family-wise holding summary criteria as plain properties with null
 * defaults. These are a period, a branch, the picked clients, a name range, and from/to pairs of
 * family codes and family names. The class holds no logic and performs no validation.
 */
using System;

namespace Model.MainReports.HoldingStatment
{
    /// <summary>
    /// The criteria of the branch-wise and family-wise holding summaries.
    /// </summary>
    public class HoldingStatementParam
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public string BranchCode { get; set; }

        public string ToClientCode { get; set; }

        public string UDSClients { get; set; }

        public string FromName { get; set; }

        public string ToName { get; set; }

        public string FromFamilyCode { get; set; }

        public string ToFamilyCode { get; set; }

        public string FromFamilyName { get; set; }

        public string ToFamilyName { get; set; }
    }
}
