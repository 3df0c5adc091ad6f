/*
 * Reads clients through dpnsdl.sp_clientmaster and saves one client through
 * dpnsdl.sp_clientmasteraddeditdelete, both on OraConnection. ClientDetails sends the firm, the
 * current row number, the condition, the signature flag and the family and client ranges, and
 * returns a DataSet whose tables are named ClientMaster and Signature, with the message in
 * ErrorMessage. AddEditDelete takes the client from the public string properties: the caller sets
 * them and then calls it. It sends the action code, then adds one parameter per string property by
 * reflection, named by the lowercased property name. The properties keep their values between
 * calls, so a second save sends whatever the first one left set.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Reflection;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The client master: the clients (beneficial owners) of the firm with their signatures, and the entry or change of a client.
    /// A client to save is set field by field in the in-parameters below (strings, dates as dd/MM/yyyy), each passed to the
    /// procedure under its own name. Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ClientMaster
    {
        /// <summary>
        /// Must be set before either method is called; it is a Database and not a string, so the
        /// reflection loop in AddEditDelete leaves it out.
        /// </summary>
        public Database OraConnection { get; set; }

        #region In-parameters of AddEditDelete

        /// <summary>
        /// Every property in this region becomes a parameter of the save, named by its lowercased
        /// name, so renaming, adding or removing a public string property changes what the
        /// procedure receives.
        /// </summary>
        public string icbankaccountnumber { get; set; }
        public string icbankaddress1 { get; set; }
        public string icbankaddress2 { get; set; }
        public string icbankaddress3 { get; set; }
        public string icbankaddress4 { get; set; }
        public string icbankmicrcode { get; set; }
        public string icbankname { get; set; }
        public string icbankpincode { get; set; }
        public string icbenstatuschangereason { get; set; }
        public string icbranchcode { get; set; }
        public string icclientaddress1 { get; set; }
        public string icclientaddress2 { get; set; }
        public string icclientaddress3 { get; set; }
        public string icclientaddress4 { get; set; }
        public string icclientboid { get; set; }
        public string icclientfaxno { get; set; }
        public string icclientmobileno { get; set; }
        public string icclientname { get; set; }
        public string icclientpincode { get; set; }
        public string icclientshortname { get; set; }
        public string icclientstatus { get; set; }
        public string icclienttelephoneno { get; set; }
        public string iccorrespondingbpid { get; set; }
        public string icdpinternalreferenceno { get; set; }
        public string icemailaddress { get; set; }
        public string icfamilycode { get; set; }
        public string icfatherhusbandname { get; set; }
        public string icfiledirectory { get; set; }
        public string icfilename { get; set; }
        public string icfinancetransfer { get; set; }
        public string icforcorraddress1 { get; set; }
        public string icforcorraddress2 { get; set; }
        public string icforcorraddress3 { get; set; }
        public string icforcorraddress4 { get; set; }
        public string icforcorrfaxno { get; set; }
        public string icforcorrphoneno { get; set; }
        public string icforcorrpincode { get; set; }
        public string icitpannumber { get; set; }
        public string icldclientcode { get; set; }
        public string icmapin { get; set; }
        /// <summary>
        /// Unnumbered guardian fields sit beside the Ic2nd and Ic3rd ones; each is sent under its
        /// own lowercased name, whatever its prefix.
        /// </summary>
        public string icguardianaddress1 { get; set; }
        public string icguardianaddress2 { get; set; }
        public string icguardianaddress3 { get; set; }
        public string icguardianaddress4 { get; set; }
        public string icguardianname { get; set; }
        public string icguardianpincode { get; set; }
        /// <summary>
        /// Mixed-case names work because of the lowercasing: Ic1stguardianemailid is sent as
        /// ic1stguardianemailid.
        /// </summary>
        public string Ic1stguardianemailid { get; set; }
        public string Ic1stguardiantelno { get; set; }
        /// <summary>
        /// The in-prefixed fields are strings as well and go as AnsiString; no number conversion is
        /// done in this class.
        /// </summary>
        public string In1stguardianmobileno { get; set; }
        /// <summary>
        /// Dates such as this one are kept and sent as strings under DbType.AnsiString, so this
        /// class never parses them, and a malformed date reaches the procedure unchanged.
        /// </summary>
        public string idguardiandob { get; set; }
        public string Ic2ndguardianaddress1 { get; set; }
        public string Ic2ndguardianaddress2 { get; set; }
        public string Ic2ndguardianaddress3 { get; set; }
        public string Ic2ndguardianaddress4 { get; set; }
        public string Ic2ndminornomineeguardianname { get; set; }
        public string Ic2ndguardianpincode { get; set; }
        public string Ic2ndguardianemailid { get; set; }
        public string Ic2ndguardiantelno { get; set; }
        public string In2ndguardianmobileno { get; set; }
        public string Ic3rdguardianaddress1 { get; set; }
        public string Ic3rdguardianaddress2 { get; set; }
        public string Ic3rdguardianaddress3 { get; set; }
        public string Ic3rdguardianaddress4 { get; set; }
        public string Ic3rdminornomineeguardianname { get; set; }
        public string Ic3rdguardianpincode { get; set; }
        public string Ic3rdguardianemailid { get; set; }
        public string Ic3rdguardiantelno { get; set; }
        public string In3rdguardianmobileno { get; set; }
        public string icnomineeaddress1 { get; set; }
        public string icnomineeaddress2 { get; set; }
        public string icnomineeaddress3 { get; set; }
        public string icnomineeaddress4 { get; set; }
        public string icnomineeminor { get; set; }
        public string icnomineename { get; set; }
        public string icnomineepincode { get; set; }
        public string icnonominee { get; set; }
        public string Ic1stnomineeaadhaarid { get; set; }
        public string Ic1stnomineenemailid { get; set; }
        public string Ic1stnomineentelno { get; set; }
        public string Ic1stnomineepan { get; set; }
        public string In1stnomineenmobileno { get; set; }
        /// <summary>
        /// Share percentages are strings, with no range or total check in this class.
        /// </summary>
        public string Ic1stnomineesharepercentage { get; set; }
        public string Ic2ndnomineename { get; set; }
        public string Ic2ndnomineeaddress1 { get; set; }
        public string Ic2ndnomineeaddress2 { get; set; }
        public string Ic2ndnomineeaddress3 { get; set; }
        public string Ic2ndnomineeaddress4 { get; set; }
        public string Ic2ndnomineepincode { get; set; }
        public string Ic2ndnomineeaadhaarid { get; set; }
        public string Ic2ndnomineenemailid { get; set; }
        public string Ic2ndnomineentelno { get; set; }
        public string Ic2ndnomineepan { get; set; }
        public string Ic2ndnomineesharepercentage { get; set; }
        public string In2ndnomineenmobileno { get; set; }
        public string Iddob2ndminornominee { get; set; }
        public string In2ndnomineeguardiansame1st { get; set; }
        public string Ic3rdnomineename { get; set; }
        public string Ic3rdnomineeaddress1 { get; set; }
        public string Ic3rdnomineeaddress2 { get; set; }
        public string Ic3rdnomineeaddress3 { get; set; }
        public string Ic3rdnomineeaddress4 { get; set; }
        public string Ic3rdnomineepincode { get; set; }
        public string Ic3rdnomineeaadhaarid { get; set; }
        public string Ic3rdnomineenemailid { get; set; }
        public string Ic3rdnomineentelno { get; set; }
        public string Ic3rdnomineepan { get; set; }
        public string Ic3rdnomineesharepercentage { get; set; }
        public string In3rdnomineenmobileno { get; set; }
        public string Iddob3rdminornominee { get; set; }
        public string In3rdnomineeguardiansame1st { get; set; }
        public string icomitbill { get; set; }
        public string icomitboholdingstatement { get; set; }
        public string icomittransactionstatement { get; set; }
        /// <summary>
        /// File fields such as this one are strings passed through as they are; nothing in this
        /// class opens or reads a file.
        /// </summary>
        public string icpoafile { get; set; }
        public string icpoaflag { get; set; }
        public string icrbireferenceno { get; set; }
        public string icsebirocregistrationno { get; set; }
        public string icsecondholdername { get; set; }
        public string icshemail { get; set; }
        public string icshfatherhusbandname { get; set; }
        public string icshitpannumber { get; set; }
        public string icshmapin { get; set; }
        public string icshmobileno { get; set; }
        public string icshsmsflag { get; set; }
        public string icsmsfile { get; set; }
        public string icsmsflag { get; set; }
        public string icspeedepassuser { get; set; }
        public string icspeedescuser { get; set; }
        /// <summary>
        /// The spelling of a property name is the spelling of the parameter sent, so changing this
        /// name changes which parameter the procedure receives.
        /// </summary>
        public string icstangdinginstruction { get; set; }
        public string ictaxdeductionstatus { get; set; }
        public string icthemail { get; set; }
        public string icthfatherhusbandname { get; set; }
        public string icthirdholdername { get; set; }
        public string icthitpannumber { get; set; }
        public string icthmapin { get; set; }
        public string icthmobileno { get; set; }
        public string icthsmsflag { get; set; }
        public string icusername { get; set; }
        public string idaccountclosuredate { get; set; }
        public string idaccountopeningdate { get; set; }
        public string iddateofbirth { get; set; }
        public string idnommindob { get; set; }
        public string idrbiapprovaldate { get; set; }
        public string idspeedeactdate { get; set; }
        /// <summary>
        /// Amounts and rates, such as this one and inrateofinterest, are strings; no numeric check
        /// is made before the save.
        /// </summary>
        public string inadvanceamount { get; set; }
        public string inautorisedsign { get; set; }
        public string inbankaccounttype { get; set; }
        public string inbillingfrequency { get; set; }
        public string incustomercategorycode { get; set; }
        public string incustomeroccupation { get; set; }
        public string incustomerstatuscode { get; set; }
        public string incustomersubstatuscode { get; set; }
        public string inentrymethod { get; set; }
        /// <summary>
        /// The firm for a save comes from this string property, not from an argument; ClientDetails
        /// instead takes FirmNumber as an int.
        /// </summary>
        public string infirmnumber { get; set; }
        public string inrateofinterest { get; set; }
        public string inshauthorisedsign { get; set; }
        public string inthauthorisedsign { get; set; }
        public string icgroupcode { get; set; }
        public string icrgess { get; set; }
        public string icbsda { get; set; }
        public string icaadhaarcard { get; set; }
        public string icshaadhaarcard { get; set; }
        public string icthaadhaarcard { get; set; }
        public string iccommodityflag { get; set; }
        /// <summary>
        /// Sent under exactly this spelling, lowercased.
        /// </summary>
        public string icnomineegaurdian { get; set; }
        public string icupiid { get; set; }
        public string icaadhaarauthenticatedwithuidai { get; set; }
        public string icreasonfornonupdationofaadhaar { get; set; }
        public string icshaadhaarauthwithuidai { get; set; }
        public string icshreasonfornonupofaadhaar { get; set; }
        public string icthaadhaarauthwithuidai { get; set; }
        public string icthreasonfornonupofaadhaar { get; set; }
        /// <summary>
        /// Another date held as a string and sent without parsing.
        /// </summary>
        public string iddateofformation { get; set; }
        public string icremifile { get; set; }
        public string icfathersnameofkarta { get; set; }
        public string icnameofkarta { get; set; }
        public string icpanofkarta { get; set; }
        public string ingenderofkarta { get; set; }
        public string inancestralflag { get; set; }
        public string inaadhaarofkarta { get; set; }
        public string iddobofkarta { get; set; }
        public string innumberofcoparcenersormembers { get; set; }
        public string iccoparcenerfile { get; set; }
        public string icecsflag { get; set; }
        public string icbackofficefreeze { get; set; }
        public string icbackofficefreezereason { get; set; }
        public string ickraregisterdflag { get; set; }
        public string icdisissueflag { get; set; }
        public string icfaxindeminityflag { get; set; }
        public string icshkraregisterdflag { get; set; }
        public string icthkraregisterdflag { get; set; }
        public string inckycrefno { get; set; }
        public string inshckycrefno { get; set; }
        public string inthckycrefno { get; set; }
        public string iccgeneralremarks { get; set; }
        public string Ic3rdaltemailid { get; set; }
        public string Ic2ndaltemailid { get; set; }
        public string Iccustodialflag { get; set; }
        public string Inflagforsharepercentage { get; set; }
        public string icreceiveannualreports { get; set; }
        public string icshreceiveannualreports { get; set; }
        public string icthreceiveannualreports { get; set; }
        public string icautopledgeindicator { get; set; }
        public string icifsccode { get; set; }
        public string icaddresspreference { get; set; }
        public string icalternateemailid { get; set; }
        public string icemailidfamilyflag { get; set; }
        public string icestatement { get; set; }
        public string icmobilenumberfamilyflag { get; set; }
        public string icpositiveconfirmation { get; set; }
        public string icproofofaddresssubmitted { get; set; }
        public string icsaral { get; set; }
        public string icshemailidfamilyflag { get; set; }
        public string icshmobilenumberfamilyflag { get; set; }
        public string icthmobilenumberfamilyflag { get; set; }
        public string idshdob { get; set; }
        public string idthdob { get; set; }
        public string Icclientstate { get; set; }
        public string Icclientgstno { get; set; }
        public string Icclientservicestate { get; set; }
        public string Icforcorrstate { get; set; }
        public string Iccategory { get; set; }
        public string Inaicode { get; set; }
        public string icgsecidtflag { get; set; }
        public string icvidkarta { get; set; }
        public string icvidfirstholder { get; set; }
        public string icvidsecondholder { get; set; }
        public string icvidthirdholder { get; set; }
        public string icvidfirstnominee { get; set; }
        public string icvidsecondnominee { get; set; }
        /// <summary>
        /// Last property of the region; any public string property declared after it, inside the
        /// region or outside it, is sent just the same.
        /// </summary>
        public string icvidthirdnominee { get; set; }

        #endregion

        /// <summary>
        /// Builds the list call by hand rather than through a shared helper: the firm, current row
        /// number, condition triple, signature flag and form, then the family and client ranges,
        /// the client-master-only flag and the date range.
        /// </summary>
        public DataSet ClientDetails(string LoginName, string Password, string DataString, int FirmNumber, int CurrentRowNo, string ConditionField,
                                     string ConditionString, string ConditionValue, bool ViewSignature, string FiredFrom, ref string ErrorMessage,
                                     string BranchCode = "", string FromFamilyCode = "", string ToFamilyCode = "", string GroupCode = "",
                                     string UDSClients = "", string FromName = "", string ToName = "", string FromClientCode = "",
                                     string ToClientCode = "", bool OnlyClientMaster = false, DateTime? FromDate = null, DateTime? ToDate = null)
        {
            // Unlike in AddEditDelete, every parameter here is added explicitly, so a new filter
            // needs both a new line here and a new method argument.
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_clientmaster");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            // CurrentRowNo is sent as Int32 and the three condition values as strings, all
            // unchanged.
            OraConnection.AddInParameter(dbCommand, "incurrentrowno", DbType.Int32, CurrentRowNo);
            OraConnection.AddInParameter(dbCommand, "icconditionfield", DbType.AnsiString, ConditionField);
            OraConnection.AddInParameter(dbCommand, "icconditionstring", DbType.AnsiString, ConditionString);
            OraConnection.AddInParameter(dbCommand, "icconditionvalue", DbType.AnsiString, ConditionValue);
            // ViewSignature and OnlyClientMaster go through OraTables.Flag because both parameters
            // are AnsiString and not booleans.
            OraConnection.AddInParameter(dbCommand, "icviewsignature", DbType.AnsiString, OraTables.Flag(ViewSignature));
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            // The optional range arguments default to empty strings, not null, so a caller that
            // leaves them out still sends an empty string for each bound.
            ClientRange.AddFamilies(OraConnection, dbCommand, BranchCode, FromFamilyCode, ToFamilyCode, GroupCode);
            // ClientRange.AddFamilies adds the branch, family and group bounds, then
            // ClientRange.AddClients adds the UDS, name and client code bounds, after the form and
            // before the flag.
            ClientRange.AddClients(OraConnection, dbCommand, UDSClients, FromName, ToName, FromClientCode, ToClientCode);
            OraConnection.AddInParameter(dbCommand, "iconlyclientmaster", DbType.AnsiString, OraTables.Flag(OnlyClientMaster));
            // FromDate and ToDate default to null and are passed as given, so an open date range
            // reaches the procedure as null.
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            // The two names are passed for the returned tables, ClientMaster first and Signature
            // second; ErrorMessage is ref but filled as an out argument, so its incoming value is
            // dropped.
            return OraTables.ExecuteDataSet(OraConnection, dbCommand, out ErrorMessage, "ClientMaster", "Signature");
        }

        /// <summary>
        /// Enters, changes or deletes, as the action says, the client set in the in-parameters; returns the procedure's message.
        /// </summary>
        public string AddEditDelete(string LoginName, string Password, string DataString, string Action)
        {
            // The action goes first, as imuact; no property has that name, so the loop below never
            // adds it a second time.
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_clientmasteraddeditdelete");
            OraConnection.AddInParameter(dbCommand, "imuact", DbType.AnsiString, Action);
            // GetType() gives the runtime type, so a subclass's public string properties are sent
            // too; GetProperties returns only public properties, so private ones are never sent.
            foreach (PropertyInfo vProperty in GetType().GetProperties())
            {
                // Only string-typed properties pass this test, so OraConnection is skipped, and a
                // property still unset goes as null. For example, Ic2ndnomineepan goes as
                // ic2ndnomineepan with DbType.AnsiString.
                if (vProperty.PropertyType == typeof(string))
                    OraConnection.AddInParameter(dbCommand, vProperty.Name.ToLowerInvariant(), DbType.AnsiString, vProperty.GetValue(this));
            }
            // Returns the string that OraProcedure.ExecuteNonQuery gives back, which this method
            // passes on without looking at it.
            return OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
        }
    }
}
