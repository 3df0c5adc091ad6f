/*
 * Carries the interest calculation criteria as plain properties: a period, client code and name
 * ranges, a branch and a family code range. Dates and strings default to null, and nothing here
 * checks that a from value precedes its to value.
 */
using System;

namespace Model.MainReports.ClientWiseDetails
{
    /// <summary>
    /// The criteria of the client-wise interest calculation.
    /// </summary>
    public class modInterestCalculationParam
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public string FromClientCode { get; set; }

        public string ToClientCode { get; set; }

        public string FromClientName { get; set; }

        public string ToClientName { get; set; }

        public string BranchCode { get; set; }

        public string FromFamilyCode { get; set; }

        public string ToFamilyCode { get; set; }
    }
}
