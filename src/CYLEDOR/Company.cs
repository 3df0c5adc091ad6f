using System;

namespace CYLEDOR
{
    /// <summary>
    /// The company (depository participant) the caller is working in. The program that loads this
    /// library sets _Current once the user has picked the company; the data layer only reads it.
    /// </summary>
    public class Company
    {
        public static Company _Current { get; set; }

        public string CDPID { get; set; }

        /// <summary>
        /// The last day of the company's working period.
        /// </summary>
        public DateTime EndDate { get; set; }
    }
}
