/*
 * Holds one branch record as plain settable members: identity, address and contact, region code,
 * status and activation dates, with action carrying the requested operation as free text. Nothing
 * here validates or links the values.
 */
using System;

namespace Model.Masters
{
    /// <summary>
    /// A branch as the branch master screen adds, edits or deletes it.
    /// </summary>
    public class modBranch
    {
        public string action { get; set; }

        public string CBRANCHCODE { get; set; }

        public string CBRANCHNAME { get; set; }

        public string CBRANCHADDRESS1 { get; set; }

        public string CBRANCHADDRESS2 { get; set; }

        public string CBRANCHADDRESS3 { get; set; }

        public string CBRANCHCITY { get; set; }

        public string CBRANCHSTATE { get; set; }

        public string CBRANCHCOUNTRY { get; set; }

        public string CBRANCHZIP { get; set; }

        public string CBRANCHPHONE1 { get; set; }

        public string CBRANCHFAX { get; set; }

        public string CBRANCHEMAIL { get; set; }

        public string CROCODE { get; set; }

        /// <summary>
        /// Both dates are nullable, so a branch can be held with no activation or deactivation
        /// date. The class does not check that one precedes the other.
        /// </summary>
        public DateTime? DACTIVATEDATE { get; set; }

        public DateTime? DDEACTIVATEDATE { get; set; }

        public string CREMARKS { get; set; }

        /// <summary>
        /// CBRANCHSTATUS is free text and is not tied to the dates above by any code here.
        /// </summary>
        public string CBRANCHSTATUS { get; set; }

        public string CCONTACTPERSON { get; set; }

        public string CDESIGNATION { get; set; }

        public string CPERSONTRAINEDIN { get; set; }
    }
}
