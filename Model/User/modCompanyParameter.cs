/*
 * Carries the company's settings as one flat object. Amounts and margins are decimals, counters
 * and ids are ints or longs, and most switches are strings. No property checks or converts its
 * value, so each consumer reads the raw string or number it was given.
 */
namespace Model.User
{
    /// <summary>
    /// The company's parameters (tblparameter) as the form edits them.
    /// </summary>
    public class modCompanyParameter
    {
        public string CLDCONNECTIONSTRING { get; set; }

        /// <summary>
        /// Six decimal amounts follow, kept decimal so comparisons with money values stay exact.
        /// </summary>
        public decimal N801REVERIFICATIONAMOUNT { get; set; }

        public decimal N904REVERIFICATIONAMOUNT { get; set; }

        public decimal N906REVERIFICATIONAMOUNT { get; set; }

        public decimal N907REVERIFICATIONAMOUNT { get; set; }

        public decimal N908REVERIFICATIONAMOUNT { get; set; }

        public decimal N925REVERIFICATIONAMOUNT { get; set; }

        /// <summary>
        /// Longs, zero until set.
        /// </summary>
        public long NINTERNETTRNID { get; set; }

        public long NINTERNETINSTID { get; set; }

        /// <summary>
        /// Options like this are strings rather than bools, so every reader must agree on the
        /// values they hold; none are checked here.
        /// </summary>
        public string CSTONNET { get; set; }

        public string CBILLLDBAL { get; set; }

        /// <summary>
        /// An int day count, zero until set.
        /// </summary>
        public int NDORMANTDAYS { get; set; }

        public string CPRINTBRFAM { get; set; }

        public decimal NADVANCEAMOUNT { get; set; }

        public decimal NTOPMARGIN { get; set; }

        public string CCHGUNIPLEDGE { get; set; }

        public string CDETAILEDSEARCH { get; set; }

        public string CSHOWZEROOPENING { get; set; }

        /// <summary>
        /// Same name and int type as BillPreparationParam.NROUNDOFF, so the value can be copied
        /// across directly.
        /// </summary>
        public int NROUNDOFF { get; set; }

        public string CUSEDIGITALIMPORT { get; set; }

        public string CDIGICERTIFICATE { get; set; }

        public string CSHOWCLOSING { get; set; }

        public string CSHOWRUNDATE { get; set; }

        /// <summary>
        /// Another decimal margin, like NTOPMARGIN above.
        /// </summary>
        public decimal NDOSTOPMARGIN { get; set; }

        public string CHOLIDAYCHECK { get; set; }

        public string CINCLUDESPAN { get; set; }

        public string CEXCLUDEAMC { get; set; }

        public string CCHECKSLIPISSUE { get; set; }

        public string CLDJVINDIVIDUAL { get; set; }

        public string CUSEINSTEXTENTION { get; set; }

        public string CYEARLYFIXEDPRORATA { get; set; }

        public string CFINPOSTINGONBILLDATE { get; set; }

        public string CALLOWMULTILOGIN { get; set; }

        /// <summary>
        /// An int, zero until set, unlike the string switches around it.
        /// </summary>
        public int NAMCPOSTINGDATE { get; set; }

        public string CCHECKFREEZE { get; set; }

        public string CALLOWCLIENTDEMATEDIT { get; set; }

        public string CLDFIRMNUMBER { get; set; }

        public string CCHECKPLEDGESLIP { get; set; }

        public string CCHECKHOLDNEWAC { get; set; }

        /// <summary>
        /// An int, as is BillPreparationParam.nBillFrequency, so the two can be assigned without
        /// conversion.
        /// </summary>
        public int NDEFAULTBILLINGFREQUENCY { get; set; }

        public int NDIGITALPASSWORD { get; set; }

        public string CFTPPATH { get; set; }

        public string CFTPUSERID { get; set; }

        public string CFTPPWD { get; set; }

        public string CUSINGCCMSOFTWARE { get; set; }

        public string CYEARLYPRORATACURRENTMONTH { get; set; }

        public string CCHARGEAMCFORCLOSEDCLIENT { get; set; }

        public string CUPDATELDBENEFICIARYSTOCK { get; set; }

        public string CUPDATELDPOASTOCK { get; set; }

        public string CAUTOGENERATESLIPBOOKNO { get; set; }

        public string CISVERIFYSLIPBOOK { get; set; }

        public string CPLEDGESETUPCHGONCONFIRMATION { get; set; }

        public string CISPRINTVOUCHER { get; set; }

        public string CISCOMMONGSTINVOICENUMBER { get; set; }

        /// <summary>
        /// A long code paired with the description string that follows it.
        /// </summary>
        public long NSERVICEACCOUNTINGCODE { get; set; }

        public string CSERVICEACCOUNTINGDESCRIPTION { get; set; }

        public string CINVOICENOPREFIX { get; set; }

        public string CISAUTOSERIES { get; set; }

        public string CEXCLUDEPENDINGAMCPOSTING { get; set; }

        public string CINCLUDEZEROBILLINVOICENO { get; set; }

        public string CIGNOREBSDACHECK { get; set; }
    }
}
