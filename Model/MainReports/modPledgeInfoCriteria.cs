/*
 * Holds the pledge information criteria as plain properties. These are a ReportName value, a
 * period, client code and name ranges, and the clients picked one by one in UDSClients. Nothing
 * here validates the values or links them.
 */
using System;
using Model.Settings;

namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the pledge information, client-wise or pledgee-wise.
    /// </summary>
    public class modPledgeInfoCriteria
    {
        public ReportName ReportNameType { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public string FromClientCode { get; set; }

        public string ToClientCode { get; set; }

        public string FromClientName { get; set; }

        public string ToClientName { get; set; }

        public string UDSClients { get; set; }
    }
}
