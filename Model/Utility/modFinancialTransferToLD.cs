using System;
namespace Model.Utility
{
    /// <summary>
    /// The journal that transfers the clients' balances to LD: the voucher here and its counterpart in LD.
    /// </summary>
    public class modFinancialTransferToLD
    {
        public string JVDESCRIPTION { get; set; }

        public DateTime? JVDATE { get; set; }

        public string CACCOUNTCODE { get; set; }

        public string NARRATION { get; set; }

        public string LDJVDESCRIPTION { get; set; }

        public string CLDEXCHANGECODE { get; set; }

        public string LDCACCOUNTCODE { get; set; }

        public string LDNARRATION1 { get; set; }

        public string LDNARRATION2 { get; set; }

        public string LDNARRATION3 { get; set; }

        public string LDNARRATION4 { get; set; }

        public string LDFIRMNUMBER { get; set; }

        public bool CREDIT { get; set; }

        public DateTime? DBALDATE { get; set; }

        public string CCREDITTRANSFER { get; set; }

        public bool CCLOSEDACCOUNTS { get; set; }
    }
}
