/*
 * Carries one client account record as a flat set of settable members. Members prefixed SH and TH
 * repeat the first-holder fields, alongside CSECONDHOLDERNAME and CTHIRDHOLDERNAME, and the
 * guardian and nominee members follow the same pattern. Bank, address, correspondence, flag and
 * Karta details sit beside them. No member has logic, so each value is stored as set. Strings
 * start as null, non-nullable numbers as 0, non-nullable dates as DateTime.MinValue and bools as
 * false, so an unfilled value type cannot be told from a real zero or false.
 */
using System;

namespace Model.Masters
{
    /// <summary>
    /// A client (beneficial owner) as the client master screen enters or changes it: the holders, their guardians and nominees,
    /// the bank, the addresses and the flags of the account.
    /// </summary>
    public class modClientMaster
    {
        /// <summary>
        /// The bank block keeps the MICR code, account number and pin code as strings, so leading
        /// zeros survive. CIFSCCODE and NBANKACCOUNTTYPE are declared further down.
        /// </summary>
        public string CBANKACCOUNTNUMBER { get; set; }

        public string CBANKADDRESS1 { get; set; }

        public string CBANKADDRESS2 { get; set; }

        public string CBANKADDRESS3 { get; set; }

        public string CBANKADDRESS4 { get; set; }

        public string CBANKMICRCODE { get; set; }

        public string CBANKNAME { get; set; }

        public string CBANKPINCODE { get; set; }

        public string CBENSTATUSCHANGEREASON { get; set; }

        public string CBRANCHCODE { get; set; }

        /// <summary>
        /// The client address is split into four free-text lines. The class does not check their
        /// lengths or that any of them is filled.
        /// </summary>
        public string CCLIENTADDRESS1 { get; set; }

        public string CCLIENTADDRESS2 { get; set; }

        public string CCLIENTADDRESS3 { get; set; }

        public string CCLIENTADDRESS4 { get; set; }

        /// <summary>
        /// CCLIENTBOID is a string with no format check here. The document and slip book models
        /// carry a member of the same name.
        /// </summary>
        public string CCLIENTBOID { get; set; }

        public string CCLIENTFAXNO { get; set; }

        public string CCLIENTMOBILENO { get; set; }

        public string CCLIENTNAME { get; set; }

        public string CCLIENTPINCODE { get; set; }

        public string CCLIENTSHORTNAME { get; set; }

        public string CCLIENTSTATUS { get; set; }

        public string CCLIENTTELEPHONENO { get; set; }

        public string CCORRESPONDINGBPID { get; set; }

        public string CDPINTERNALREFERENCENO { get; set; }

        public string CEMAILADDRESS { get; set; }

        public string CFAMILYCODE { get; set; }

        public string CFATHERHUSBANDNAME { get; set; }

        public string CFEESFILENAME { get; set; }

        public string CFINANCETRANSFER { get; set; }

        /// <summary>
        /// The FORCORR members form a separate correspondence address. CFORCORRFLAG and
        /// CFORCORRSTATE are declared much later, and nothing here makes this block depend on the
        /// flag.
        /// </summary>
        public string CFORCORRADDRESS1 { get; set; }

        public string CFORCORRADDRESS2 { get; set; }

        public string CFORCORRADDRESS3 { get; set; }

        public string CFORCORRADDRESS4 { get; set; }

        public string CFORCORRFAXNO { get; set; }

        public string CFORCORRPHONENO { get; set; }

        public string CFORCORRPINCODE { get; set; }

        public string CITPANNUMBER { get; set; }

        public string CLDCLIENTCODE { get; set; }

        public string CMAPIN { get; set; }

        /// <summary>
        /// DGUARDIANDOB exists only for this first guardian. The second and third guardian blocks
        /// carry no date of birth.
        /// </summary>
        public string CGUARDIANADDRESS1 { get; set; }

        public string CGUARDIANADDRESS2 { get; set; }

        public string CGUARDIANADDRESS3 { get; set; }

        public string CGUARDIANADDRESS4 { get; set; }

        public string CGUARDIANNAME { get; set; }

        public string CGUARDIANPINCODE { get; set; }

        public string CGUARDIANEMAIL { get; set; }

        public string CGUARDIANTELNO { get; set; }

        /// <summary>
        /// Guardian mobile numbers are long?, so a number with a leading zero or a plus sign cannot
        /// be kept as typed. Null means no number was given.
        /// </summary>
        public long? CGUARDIANMOBNO { get; set; }

        public DateTime? DGUARDIANDOB { get; set; }

        public string CSHGUARDIANADDRESS1 { get; set; }

        public string CSHGUARDIANADDRESS2 { get; set; }

        public string CSHGUARDIANADDRESS3 { get; set; }

        public string CSHGUARDIANADDRESS4 { get; set; }

        public string CSHGUARDIANNAME { get; set; }

        public string CSHGUARDIANPINCODE { get; set; }

        public string CSHGUARDIANEMAIL { get; set; }

        public string CSHGUARDIANTELNO { get; set; }

        public long? CSHGUARDIANMOBNO { get; set; }

        public string CTHGUARDIANADDRESS1 { get; set; }

        public string CTHGUARDIANADDRESS2 { get; set; }

        public string CTHGUARDIANADDRESS3 { get; set; }

        public string CTHGUARDIANADDRESS4 { get; set; }

        public string CTHGUARDIANNAME { get; set; }

        public string CTHGUARDIANPINCODE { get; set; }

        public string CTHGUARDIANEMAIL { get; set; }

        public string CTHGUARDIANTELNO { get; set; }

        public long? CTHGUARDIANMOBNO { get; set; }

        /// <summary>
        /// CNOMINEEMINOR is a string flag. The matching DNOMINEEMINORDOB is declared further down
        /// with the client dates.
        /// </summary>
        public string CNOMINEEADDRESS1 { get; set; }

        public string CNOMINEEADDRESS2 { get; set; }

        public string CNOMINEEADDRESS3 { get; set; }

        public string CNOMINEEADDRESS4 { get; set; }

        public string CNOMINEEMINOR { get; set; }

        public string CNOMINEENAME { get; set; }

        public string CNOMINEEPINCODE { get; set; }

        /// <summary>
        /// CNONOMINEE is a separate string. Nothing in this class clears or checks the nominee
        /// members when it is set.
        /// </summary>
        public string CNONOMINEE { get; set; }

        public string CNAADHAARCARD { get; set; }

        public string CFHNEMAIL { get; set; }

        public string CFHNTELEPHONENO { get; set; }

        public string CFHNITPANNUMBER { get; set; }

        /// <summary>
        /// Mobile numbers are mixed in type. Nominee and guardian ones are long?, while
        /// CCLIENTMOBILENO, CSHMOBILENO and CTHMOBILENO are strings, so moving a value between them
        /// needs parsing or formatting.
        /// </summary>
        public long? CFHNMOBILENO { get; set; }

        /// <summary>
        /// NNOMINEESHARE, NSNOMINEESHARE and NTNOMINEESHARE are nullable decimals, and this class
        /// checks neither their range nor their sum. For example, 50, 30 and 20 are stored as
        /// given, and so would be 50, 30 and 30.
        /// </summary>
        public decimal? NNOMINEESHARE { get; set; }

        public string CSHNOMINEENAME { get; set; }

        public string CSHNOMINEEADDRESS1 { get; set; }

        public string CSHNOMINEEADDRESS2 { get; set; }

        public string CSHNOMINEEADDRESS3 { get; set; }

        public string CSHNOMINEEADDRESS4 { get; set; }

        public string CSHNOMINEEPINCODE { get; set; }

        public string CSHNAADHAARCARD { get; set; }

        public string CSHNEMAIL { get; set; }

        public string CSHNTELEPHONENO { get; set; }

        public string CSHNITPANNUMBER { get; set; }

        public decimal? NSNOMINEESHARE { get; set; }

        public long? CSHNMOBILENO { get; set; }

        public DateTime? DSNOMINEEMINORDOB { get; set; }

        /// <summary>
        /// ISSHSAMEASFIRSTNOMINEE is a plain bool that reads false when unset. Setting it copies
        /// nothing: the second nominee members keep whatever was set.
        /// </summary>
        public bool ISSHSAMEASFIRSTNOMINEE { get; set; }

        public string CTHNOMINEENAME { get; set; }

        public string CTHNOMINEEADDRESS1 { get; set; }

        public string CTHNOMINEEADDRESS2 { get; set; }

        public string CTHNOMINEEADDRESS3 { get; set; }

        public string CTHNOMINEEADDRESS4 { get; set; }

        public string CTHNOMINEEPINCODE { get; set; }

        public string CTHNAADHAARCARD { get; set; }

        public string CTHNEMAIL { get; set; }

        public string CTHNTELEPHONENO { get; set; }

        public string CTHNITPANNUMBER { get; set; }

        public decimal? NTNOMINEESHARE { get; set; }

        public long? CTHNMOBILENO { get; set; }

        public DateTime? DTNOMINEEMINORDOB { get; set; }

        /// <summary>
        /// As with the second nominee, this flag is independent of the third nominee members above
        /// it.
        /// </summary>
        public bool ISTHSAMEASFIRSTNOMINEE { get; set; }

        /// <summary>
        /// The OMIT members are string flags, and this class fixes no set of allowed values for
        /// them.
        /// </summary>
        public string COMITBILL { get; set; }

        public string COMITBOHOLDINGSTATEMENT { get; set; }

        public string COMITTRANSACTIONSTATEMENT { get; set; }

        public string CPOAFILENAME { get; set; }

        public string CPOAFLAG { get; set; }

        public string CRBIREFERENCENO { get; set; }

        public string CSEBIROCREGISTRATIONNO { get; set; }

        /// <summary>
        /// NCUSTOMERSUBSTATUSCODE is an int that reads 0 when unset, so 0 cannot be told from no
        /// choice.
        /// </summary>
        public int NCUSTOMERSUBSTATUSCODE { get; set; }

        public string CHUFNAME { get; set; }

        public string CSECONDHOLDERNAME { get; set; }

        public string CSHEMAIL { get; set; }

        public string CSHFATHERHUSBANDNAME { get; set; }

        public string CSHITPANNUMBER { get; set; }

        public string CSHMAPIN { get; set; }

        public string CSHMOBILENO { get; set; }

        public string CSHSMSFLAG { get; set; }

        public string CSMSFILENAME { get; set; }

        public string CSMSFLAG { get; set; }

        public string CSPEEDEPASSUSER { get; set; }

        public string CSPEEDESCUSER { get; set; }

        public string CSTANDINGINSTRUCTION { get; set; }

        public string CTAXDEDUCTIONSTATUS { get; set; }

        public string CTHEMAIL { get; set; }

        public string CTHFATHERHUSBANDNAME { get; set; }

        public string CTHIRDHOLDERNAME { get; set; }

        public string CTHITPANNUMBER { get; set; }

        public string CTHMAPIN { get; set; }

        public string CTHMOBILENO { get; set; }

        public string CTHSMSFLAG { get; set; }

        /// <summary>
        /// DACCOUNTCLOSUREDATE is nullable and can be absent. DACCOUNTOPENINGDATE is not, so it
        /// reads DateTime.MinValue if never set.
        /// </summary>
        public DateTime? DACCOUNTCLOSUREDATE { get; set; }

        public DateTime DACCOUNTOPENINGDATE { get; set; }

        public DateTime? CLIENTDOB { get; set; }

        public DateTime? DNOMINEEMINORDOB { get; set; }

        public DateTime? DRBIAPPROVALDATE { get; set; }

        public DateTime? DSPEEDEACTDATE { get; set; }

        /// <summary>
        /// NADVANCEAMOUNT and NRATEOFINTEREST are decimals, which hold decimal fractions such as
        /// 12.5 exactly.
        /// </summary>
        public decimal NADVANCEAMOUNT { get; set; }

        /// <summary>
        /// These int codes read 0 when unset, and the class does not check them against any list.
        /// </summary>
        public int NAUTHORISEDSIGN { get; set; }

        public int NBANKACCOUNTTYPE { get; set; }

        public int NBILLFREQUENCY { get; set; }

        public int NCUSTOMERCATEGORYCODE { get; set; }

        public int NCUSTOMEROCCUPATION { get; set; }

        public int NCUSTOMERSTATUSCODE { get; set; }

        public decimal NRATEOFINTEREST { get; set; }

        public int NSHAUTHORISEDSIGN { get; set; }

        public int NTHAUTHORISEDSIGN { get; set; }

        public string CGROUPCODE { get; set; }

        public string CRGESS { get; set; }

        public string CBSDA { get; set; }

        public string CAADHAARCARD { get; set; }

        public string CSHAADHAARCARD { get; set; }

        public string CTHAADHAARCARD { get; set; }

        public string CCOMMODITYFLAG { get; set; }

        public string CMINOR { get; set; }

        public string CUPIID { get; set; }

        public string CAADHAARAUTHENTICATEDWITHUIDAI { get; set; }

        public string CREASONFORNONUPDATIONOFAADHAAR { get; set; }

        public string CSHAADHAARAUTHWITHUIDAI { get; set; }

        public string CSHREASONFORNONUPOFAADHAAR { get; set; }

        public string CTHAADHAARAUTHWITHUIDAI { get; set; }

        public string CTHREASONFORNONUPOFAADHAAR { get; set; }

        public DateTime? DDATEOFFORMATION { get; set; }

        public string CREMISSIERFILENAME { get; set; }

        /// <summary>
        /// The Karta members hold name, father's name and PAN as strings, gender and ancestral flag
        /// as nullable ints, and Aadhaar as long?, along with a date of birth and a member count.
        /// </summary>
        public string CFATHERSNAMEOFKARTA { get; set; }

        public string CNAMEOFKARTA { get; set; }

        public string CPANOFKARTA { get; set; }

        public int? NGENDEROFKARTA { get; set; }

        public int? NANCESTRALFLAG { get; set; }

        /// <summary>
        /// NAADHAAROFKARTA is long?, so leading zeros are lost, unlike the string Aadhaar members
        /// of the holders.
        /// </summary>
        public long? NAADHAAROFKARTA { get; set; }

        public DateTime? DDOBOFKARTA { get; set; }

        public int? NNUMBEROFCOPARCENERSORMEMBERS { get; set; }

        public string CCOPARCENERFILENAME { get; set; }

        public string CECSFLAG { get; set; }

        public string CBACKOFFICEFREEZE { get; set; }

        public string CBACKOFFICEFREEZEREASON { get; set; }

        public string CKRAREGISTERDFLAG { get; set; }

        public string CDISISSUEFLAG { get; set; }

        public string CFAXINDEMINITYFLAG { get; set; }

        public string CSHKRAREGISTERDFLAG { get; set; }

        public string CTHKRAREGISTERDFLAG { get; set; }

        /// <summary>
        /// NCKYCREFNO and its SH and TH forms are long? and stay null when not given.
        /// </summary>
        public long? NCKYCREFNO { get; set; }

        public long? NSHCKYCREFNO { get; set; }

        public long? NTHCKYCREFNO { get; set; }

        public string CGENERALREMARKS { get; set; }

        public string CTHALTEMAILID { get; set; }

        public string CSHALTEMAILID { get; set; }

        public string CCUSTODIAL { get; set; }

        public string CSHAREEQUALITY { get; set; }

        public string CRECEIVEANNUALREPORTS { get; set; }

        public string CSHRECEIVEANNUALREPORTS { get; set; }

        public string CTHRECEIVEANNUALREPORTS { get; set; }

        public string CAUTOPLEDGEINDICATOR { get; set; }

        public string CIFSCCODE { get; set; }

        public string CFORCORRFLAG { get; set; }

        public string CALTEMAILADDRESS { get; set; }

        public string CEMAILIDFAMILYFLAG { get; set; }

        public string CESTATEMENT { get; set; }

        public string CMOBILENUMBERFAMILYFLAG { get; set; }

        public string CPOSITIVECONFIRMATION { get; set; }

        public string CPROOFOFADDRESSSUBMITTED { get; set; }

        public string CSARAL { get; set; }

        public string CSHEMAILIDFAMILYFLAG { get; set; }

        public string CSHMOBILENUMBERFAMILYFLAG { get; set; }

        public string CTHMOBILENUMBERFAMILYFLAG { get; set; }

        public DateTime? DSHDOB { get; set; }

        public DateTime? DTHDOB { get; set; }

        /// <summary>
        /// The state and GST members for the client, service and correspondence addresses are
        /// strings, and no state lookup happens here.
        /// </summary>
        public string CCLIENTSTATE { get; set; }

        public string CCLIENTGSTNO { get; set; }

        public string CCLIENTSERVICESTATE { get; set; }

        public string CFORCORRSTATE { get; set; }

        public string CCUSTOMERRISKCATEGORY { get; set; }

        public int? NCUSTOMERAIDCODE { get; set; }

        public string CGSECIDT { get; set; }

        /// <summary>
        /// The virtual id members for Karta, holders and nominees are plain strings with no format
        /// check.
        /// </summary>
        public string CKARTAVIRTUALID { get; set; }

        public string CFIRSTHOLDERVIRTUALID { get; set; }

        public string CSECONDHOLDERVIRTUALID { get; set; }

        public string CTHIRDHOLDERVIRTUALID { get; set; }

        public string CFIRSTNOMINEEVIRTUALID { get; set; }

        public string CSECONDNOMINEEVIRTUALID { get; set; }

        public string CTHIRDNOMINEEVIRTUALID { get; set; }

        /// <summary>
        /// action is declared last but is set like any other member, and it selects nothing inside
        /// this class.
        /// </summary>
        public string action { get; set; }
    }
}
