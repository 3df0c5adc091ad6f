/*
 * Carries one account's modified details as a flat set of settable properties with no behaviour of
 * its own, so whatever fills it and whatever reads it decides every rule. Many details come in
 * parallel groups whose names differ only by a marker, such as the FIRST, SECOND and THIRD virtual
 * IDs or address lines numbered 1 to 4. Value types are mixed. Nullable dates and numbers use null
 * for a value not given, while plain int and long members read as 0 when never set. Some dates are
 * held as text rather than DateTime, and nothing here parses or checks them.
 */
using System;

namespace Model.Masters.SetupAccounts.BoAccounts
{
    /// <summary>
    /// The modified details of an account (holders, addresses, bank, nominees, karta) and the status it is saved with.
    /// </summary>
    public class modClientModofication
    {
        public string STATUS { get; set; }

        /// <summary>
        /// The bank fields from here to CBANKACCOUNTTYPE describe one bank account. The four
        /// address lines are separate strings, so a reader joins them itself, and any of them may
        /// be null.
        /// </summary>
        public string CBANKACCOUNTNO { get; set; }

        public string CBANKADDRESS1 { get; set; }

        public string CBANKADDRESS2 { get; set; }

        public string CBANKADDRESS3 { get; set; }

        public string CBANKADDRESS4 { get; set; }

        public string CIFSC { get; set; }

        public string CMICRCODE { get; set; }

        public string CBANKNAME { get; set; }

        public string CBANKPINCODE { get; set; }

        /// <summary>
        /// A plain int, so an account type never set reads as 0 and can't be told apart from a
        /// stored code of 0. The codes it takes are not defined here.
        /// </summary>
        public int CBANKACCOUNTTYPE { get; set; }

        public string CCLIENTADDRESS1 { get; set; }

        public string CCLIENTADDRESS2 { get; set; }

        public string CCLIENTADDRESS3 { get; set; }

        public string CCLIENTADDRESS4 { get; set; }

        /// <summary>
        /// A date kept as a string, unlike DCLIENTDOB. Its format is whatever the caller writes,
        /// and nothing here validates it.
        /// </summary>
        public string CRBIAPPDATE { get; set; }

        public string CRBIREFNO { get; set; }

        public string CSEBIREGNO { get; set; }

        public string CCLIENTAUTHFLAG { get; set; }

        public string CCLIENTBOID { get; set; }

        public string CCLIENTCLOSUREREASON { get; set; }

        public string Clientclose { get; set; }

        public string CCLIENTCOMMODITYFLAG { get; set; }

        public string CTAXDEDCSTATUS { get; set; }

        /// <summary>
        /// Nullable, so a missing date of birth is null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? DCLIENTDOB { get; set; }

        public string CCLIENTEMAILID { get; set; }

        public string CCLIENTFAXNO { get; set; }

        public string CCLIENTFORCORPINCODE { get; set; }

        public string CCLIENTFORCORPHONENO { get; set; }

        public string CCLIENTADDINDICATOR { get; set; }

        public string CCLIENTFATHERHUSBANDNAME { get; set; }

        public string CSTANDINGINSTRUCTION { get; set; }

        public string CCLIENTMOBILENO { get; set; }

        public string CCLIENTNAME { get; set; }

        public string CCLIENTNONOMINATIONFLAG { get; set; }

        /// <summary>
        /// An int, so an occupation never chosen reads as 0 rather than null.
        /// </summary>
        public int COCCUPATIONCODE { get; set; }

        public string CCLIENTPAN { get; set; }

        public string CCLIENTPINCODE { get; set; }

        public string CCLIENTSHORTNAME { get; set; }

        public string CCLIENTSMS { get; set; }

        public string CCLIENTPHONENO { get; set; }

        public string CMINORNOMINEEGUARDIANADD1 { get; set; }

        public string CMINORNOMINEEGUARDIANADD2 { get; set; }

        public string CMINORNOMINEEGUARDIANADD3 { get; set; }

        public string CMINORNOMINEEGUARDIANADD4 { get; set; }

        public string CMINORNOMINEEGUARDIANNAME { get; set; }

        public string CMINORNOMINEEGUARDIANPINCODE { get; set; }

        public string CNOMINEEADDRESS1 { get; set; }

        public string CNOMINEEADDRESS2 { get; set; }

        public string CNOMINEEADDRESS3 { get; set; }

        public string CNOMINEEADDRESS4 { get; set; }

        /// <summary>
        /// Held as text, while DSNOMINEEMINORDOB and DTNOMINEEMINORDOB are DateTime?. Comparing
        /// this value with those two needs a parse first.
        /// </summary>
        public string CMINORNOMINEEDOB { get; set; }

        public string CNOMINEEGUARDIANNAME { get; set; }

        public string CMINORNOMINEEINDICATOR { get; set; }

        public string CNOMINEEPINCODE { get; set; }

        public string ClientAltEmailID { get; set; }

        public string CSECONDHOLDERAUTHFLAG { get; set; }

        public string CSECONDHOLDEREMAILID { get; set; }

        public string CSECONDHOLDERFATHERHUSBANDNAME { get; set; }

        public string CSECONDHOLDERMOBILENO { get; set; }

        public string CSECONDHOLDERNAME { get; set; }

        public string CSECONDHOLDERPAN { get; set; }

        public string CSECONDHOLDERSMS { get; set; }

        /// <summary>
        /// One nullable code per holder, where null means no reason was given. The meaning of each
        /// number is not defined here.
        /// </summary>
        public int? CNAMECHANGERREASONFIRSTHOLDER { get; set; }

        public int? CNAMECHANGERREASONSECONDHOLDER { get; set; }

        public int? CNAMECHANGERREASONTHIRDHOLDER { get; set; }

        public string CTHIRDHOLDERAUTHFLAG { get; set; }

        public string CTHIRDHOLDEREMAILID { get; set; }

        public string CTHIRDHOLDERFATHERHUSBANDNAME { get; set; }

        public string CTHIRDHOLDERMOBILENO { get; set; }

        public string CTHIRDHOLDERNAME { get; set; }

        public string CTHIRDHOLDERPAN { get; set; }

        public string CTHIRDHOLDERSMS { get; set; }

        /// <summary>
        /// A non-nullable long, so a record built before it has a number carries 0.
        /// </summary>
        public long NTRANSACTIONNO { get; set; }

        public string CCLIENTFORCORADDRESS1 { get; set; }

        public string CCLIENTFORCORADDRESS2 { get; set; }

        public string CCLIENTFORCORADDRESS3 { get; set; }

        public string CCLIENTFORCORADDRESS4 { get; set; }

        public string CCLIENTFORCORFAXNO { get; set; }

        public DateTime? DSNOMINEEMINORDOB { get; set; }

        public DateTime? DTNOMINEEMINORDOB { get; set; }

        public string CREFERENCENO { get; set; }

        public string CRGESS { get; set; }

        public string CBSDA { get; set; }

        public string CESTATEMENT { get; set; }

        public string CRECEIVEANNUALREPORTS { get; set; }

        public string CEMAILIDFAMILYFLAG { get; set; }

        public string CMOBILENUMBERFAMILYFLAG { get; set; }

        public string CPROOFOFADDRESSSUBMITTED { get; set; }

        public string CPOSITIVECONFIRMATION { get; set; }

        public string CSARAL { get; set; }

        public string CSHRECEIVEANNUALREPORTS { get; set; }

        public DateTime? DSHDOB { get; set; }

        public string CSHEMAILIDFAMILYFLAG { get; set; }

        public string CSHMOBILENUMBERFAMILYFLAG { get; set; }

        public string CTHRECEIVEANNUALREPORTS { get; set; }

        public DateTime? DTHDOB { get; set; }

        public string CTHEMAILIDFAMILYFLAG { get; set; }

        public string CTHMOBILENUMBERFAMILYFLAG { get; set; }

        public string CLMODIFICATIONCLOSUREREASON { get; set; }

        public string CGUARDIANEMAIL { get; set; }

        /// <summary>
        /// Mobile numbers here are long? while telephone numbers are strings. A number keeps only
        /// its digits, so the text 0123 parsed into it prints back as 123, and a leading plus sign
        /// can't be stored.
        /// </summary>
        public long? CGUARDIANMOBNO { get; set; }

        public string CGUARDIANTELNO { get; set; }

        public string CNAADHAARCARD { get; set; }

        public string CFHNEMAIL { get; set; }

        public long? CFHNMOBILENO { get; set; }

        public string CFHNTELEPHONENO { get; set; }

        public string CFHNITPANNUMBER { get; set; }

        /// <summary>
        /// Decimal?, so a share can be fractional, for example 33.33, and null means none was
        /// given. Nothing here requires it, NSNOMINEESHARE and NTNOMINEESHARE to add up to any
        /// total.
        /// </summary>
        public decimal? NNOMINEESHARE { get; set; }

        public string CSHALTEMAILID { get; set; }

        public string CSHGUARDIANADDRESS1 { get; set; }

        public string CSHGUARDIANADDRESS2 { get; set; }

        public string CSHGUARDIANADDRESS3 { get; set; }

        public string CSHGUARDIANADDRESS4 { get; set; }

        public string CSHGUARDIANEMAIL { get; set; }

        public string CSHNEMAIL { get; set; }

        public long? CSHGUARDIANMOBNO { get; set; }

        public string CSHGUARDIANPINCODE { get; set; }

        public string CSHGUARDIANTELNO { get; set; }

        public string CSHGUARDIANNAME { get; set; }

        public string CSHNAADHAARCARD { get; set; }

        public string CSHNOMINEEADDRESS1 { get; set; }

        public string CSHNOMINEEADDRESS2 { get; set; }

        public string CSHNOMINEEADDRESS3 { get; set; }

        public string CSHNOMINEEADDRESS4 { get; set; }

        /// <summary>
        /// Kept as text rather than bool, so the caller chooses the flag values. The address and
        /// contact fields beside it stay settable whatever it holds, and this class does not tie
        /// the two together.
        /// </summary>
        public string ISSHSAMEASFIRSTNOMINEE { get; set; }

        public string CSHNOMINEENAME { get; set; }

        public long? CSHNMOBILENO { get; set; }

        public string CSHNTELEPHONENO { get; set; }

        public string CSHNITPANNUMBER { get; set; }

        public string CSHNOMINEEPINCODE { get; set; }

        public decimal? NSNOMINEESHARE { get; set; }

        public string CTHALTEMAILID { get; set; }

        public string CTHGUARDIANADDRESS1 { get; set; }

        public string CTHGUARDIANADDRESS2 { get; set; }

        public string CTHGUARDIANADDRESS3 { get; set; }

        public string CTHGUARDIANADDRESS4 { get; set; }

        public string CTHGUARDIANEMAIL { get; set; }

        public long? CTHGUARDIANMOBNO { get; set; }

        public string CTHGUARDIANPINCODE { get; set; }

        public string CTHGUARDIANTELNO { get; set; }

        public string CTHGUARDIANNAME { get; set; }

        public string CTHNAADHAARCARD { get; set; }

        public string CTHNOMINEEADDRESS1 { get; set; }

        public string CTHNOMINEEADDRESS2 { get; set; }

        public string CTHNOMINEEADDRESS3 { get; set; }

        public string CTHNOMINEEADDRESS4 { get; set; }

        public string ISTHSAMEASFIRSTNOMINEE { get; set; }

        public string CTHNOMINEENAME { get; set; }

        public string CTHNEMAIL { get; set; }

        public long? CTHNMOBILENO { get; set; }

        public string CTHNTELEPHONENO { get; set; }

        public string CTHNITPANNUMBER { get; set; }

        public string CTHNOMINEEPINCODE { get; set; }

        public decimal? NTNOMINEESHARE { get; set; }

        public string CUPIID { get; set; }

        public string CAADHAARAUTHENTICATEDWITHUIDAI { get; set; }

        public string CREASONFORNONUPDATIONOFAADHAAR { get; set; }

        public string CSHAADHAARAUTHWITHUIDAI { get; set; }

        public string CSHREASONFORNONUPOFAADHAAR { get; set; }

        public string CTHAADHAARAUTHWITHUIDAI { get; set; }

        public string CTHREASONFORNONUPOFAADHAAR { get; set; }

        /// <summary>
        /// The members from here to CCOPARCENERFILENAME hold the karta's details. Every one is
        /// nullable or a string, so an account without a karta can leave them all null.
        /// </summary>
        public DateTime? DDATEOFFORMATION { get; set; }

        public string CFATHERSNAMEOFKARTA { get; set; }

        public string CNAMEOFKARTA { get; set; }

        public string CPANOFKARTA { get; set; }

        public int? NGENDEROFKARTA { get; set; }

        public int? NANCESTRALFLAG { get; set; }

        /// <summary>
        /// A long?, while CAADHAARCARD, CSHAADHAARCARD and CTHAADHAARCARD are strings, so the same
        /// kind of number is held in two forms and needs converting before comparison.
        /// </summary>
        public long? NAADHAAROFKARTA { get; set; }

        public DateTime? DDOBOFKARTA { get; set; }

        /// <summary>
        /// Nullable count. Nothing here ties it to the number of entries in the file named by
        /// CCOPARCENERFILENAME.
        /// </summary>
        public int? NNUMBEROFCOPARCENERSORMEMBERS { get; set; }

        public string CCOPARCENERFILENAME { get; set; }

        public DateTime? DDOCUMENTRECEIVEDDATE { get; set; }

        public string CCUSTODIAL { get; set; }

        public string CSHAREEQUALITY { get; set; }

        public string CAADHAARCARD { get; set; }

        public string CSHAADHAARCARD { get; set; }

        public string CTHAADHAARCARD { get; set; }

        /// <summary>
        /// Holds only a file's name, not its contents, so the file must exist under that name for
        /// whatever reads this object.
        /// </summary>
        public string CFILENAME { get; set; }

        public string CGSECIDT { get; set; }

        /// <summary>
        /// Seven separate strings follow, one each for the karta, three holders and three nominees.
        /// Each defaults to null when the form leaves it unset.
        /// </summary>
        public string CKARTAVIRTUALID { get; set; }

        public string CFIRSTHOLDERVIRTUALID { get; set; }

        public string CSECONDHOLDERVIRTUALID { get; set; }

        public string CTHIRDHOLDERVIRTUALID { get; set; }

        public string CFIRSTNOMINEEVIRTUALID { get; set; }

        public string CSECONDNOMINEEVIRTUALID { get; set; }

        public string CTHIRDNOMINEEVIRTUALID { get; set; }
    }
}
