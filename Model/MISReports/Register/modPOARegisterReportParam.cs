/*
 * Holds the register's criteria as plain auto-properties, with no checks or defaults of its own.
 */
using System;

namespace Model.MISReports.Register
{
    /// <summary>
    /// The criteria of the POA register.
    /// </summary>
    public class modPOARegisterReportParam
    {
        /// <summary>
        /// An unset date here reads as DateTime.MinValue.
        /// </summary>
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string FromClientCode { get; set; }
        public string ToClientCode { get; set; }
        public string FromName { get; set; }
        public string ToName { get; set; }
        public string UDSClients { get; set; }
    }
}
