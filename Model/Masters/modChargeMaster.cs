/*
 * Serves two uses. The members from CACTION to CFILENAME describe a fee code to save, and the rest
 * select clients through EntireClient, code and name ranges, and a client list.
 */
using System.Collections.Generic;

namespace Model.Masters
{
    /// <summary>
    /// A fee code (charge master) to save, and the clients whose charges the report lists.
    /// </summary>
    public class modChargeMaster
    {
        public string CACTION { get; set; }

        public string CFEESMAINCODE { get; set; }

        public string CFEESMAINDESCRIPTION { get; set; }

        /// <summary>
        /// NAMCCODE is an int and reads 0 when unset.
        /// </summary>
        public int NAMCCODE { get; set; }

        public string CSETASDEFAULT { get; set; }

        public string CHOLDINGCHECK { get; set; }

        public string CHVSLABFILE { get; set; }

        public string CFILENAME { get; set; }

        public bool EntireClient { get; set; }

        public string FromClientCode { get; set; }

        public string ToClientCode { get; set; }

        public string FromClientName { get; set; }

        public string ToClientName { get; set; }

        public string UDSClients { get; set; }

        /// <summary>
        /// USDSelectedClientList has no initializer, so it stays null until a list is assigned.
        /// Calling Add on it before that throws NullReferenceException.
        /// </summary>
        public List<string> USDSelectedClientList { get; set; }
    }
}
