/*
 * Carries one holder's document record for an account as plain settable members: a GIVEN marker
 * for each document, then each document's number and, for passport, driving licence and voter
 * card, an address block of its own. Nothing here checks or links the values. Each member is held
 * exactly as set, and every string starts as null until it is filled.
 */
namespace Model.Masters.SetupAccounts.BoAccounts
{
    /// <summary>
    /// The documents received from a holder of an account, and their numbers and addresses.
    /// </summary>
    public class modDocumentReceived
    {
        /// <summary>
        /// CCLIENTBOID, CDPINTERNALREFERENCENO and CHOLDERFLAG sit side by side with no pairing
        /// enforced among them, so a record can carry any combination of the three.
        /// </summary>
        public string CCLIENTBOID { get; set; }

        public string CDPINTERNALREFERENCENO { get; set; }

        public string CHOLDERFLAG { get; set; }

        /// <summary>
        /// The GIVEN members are strings, not bools, so any text can be stored. What counts as
        /// given is not decided in this class.
        /// </summary>
        public string CPANNUMBERGIVEN { get; set; }

        public string CPASSPORTGIVEN { get; set; }

        public string CDRIVINGLICENCEGIVEN { get; set; }

        public string CVOTERSIDGIVEN { get; set; }

        public string CMAPINCARDGIVEN { get; set; }

        public string CSIGNATUREGIVEN { get; set; }

        public string CPANCARDNUMBER { get; set; }

        public string CPASSPORTNUMBER { get; set; }

        public string CPASSPORTADDRESS1 { get; set; }

        public string CPASSPORTADDRESS2 { get; set; }

        public string CPASSPORTADDRESS3 { get; set; }

        public string CPASSPORTCITY { get; set; }

        public string CPASSPORTSTATE { get; set; }

        public string CPASSPORTCOUNTRY { get; set; }

        public string CPASSPINCODE { get; set; }

        public string CPASSPORTTELNUMBER { get; set; }

        public string CPASSPORTFAXNUMBER { get; set; }

        public string CPASSPORTEMAIL { get; set; }

        public string CDRIVINGLICENCENUMBER { get; set; }

        public string CDRIVINGLICENCEADDRESS1 { get; set; }

        public string CDRIVINGLICENCEADDRESS2 { get; set; }

        public string CDRIVINGLICENCEADDRESS3 { get; set; }

        public string CDRIVINGLICENCECITY { get; set; }

        public string CDRIVINGLICENCESTATE { get; set; }

        public string CDRIVINGLICENCECOUNTRY { get; set; }

        public string CDRIVINGLICENCEPINCODE { get; set; }

        public string CDRIVINGLICENCETELNUMBER { get; set; }

        public string CDRIVINGLICENCEFAXNUMBER { get; set; }

        public string CDRIVINGLICENCEEMAIL { get; set; }

        /// <summary>
        /// The voter card block has no country, fax or email member, unlike the passport and
        /// driving licence blocks, so those details cannot be carried for it.
        /// </summary>
        public string CVOTERIDCARDNUMBER { get; set; }

        public string CVOTERIDCARDADDRESS1 { get; set; }

        public string CVOTERIDCARDADDRESS2 { get; set; }

        public string CVOTERIDCARDADDRESS3 { get; set; }

        public string CVOTERIDCARDCITY { get; set; }

        public string CVOTERIDCARDSTATE { get; set; }

        public string CVOTERIDCARDPINCODE { get; set; }

        public string CVOTERIDCARDTELNUMBER { get; set; }

        public string CMAPINCARDNUMBER { get; set; }

        /// <summary>
        /// CREMARKS is free text with no length limit in this class.
        /// </summary>
        public string CREMARKS { get; set; }
    }
}
