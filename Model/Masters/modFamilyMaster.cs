using System;

namespace Model.Masters
{
    /// <summary>
    /// A family (a group of clients) as the family master screen adds, edits or deletes it.
    /// </summary>
    public class modFamilyMaster
    {
        public string action { get; set; }

        public string CFAMILYCODE { get; set; }

        public string CFAMILYNAME { get; set; }

        public string CBRANCHCODE { get; set; }

        public string CADDRESS1 { get; set; }

        public string CADDRESS2 { get; set; }

        public string CADDRESS3 { get; set; }

        public string CCOUNTRY { get; set; }

        public string CSTATE { get; set; }

        public string CCITY { get; set; }

        public string CPIN { get; set; }

        public string CCONTACTPERSON { get; set; }

        public string CDESIGNATION { get; set; }

        public DateTime? DACTIVATEDATE { get; set; }

        public DateTime? DDEACTIVATEDATE { get; set; }
    }
}
