/*
 * Reads and writes client master records for the logged-in user's firm. ClientMaster and
 * ConfigClientMaster each create a new APC_ClientMaster, give it the base class's CurrentDatabase,
 * and pass the user's login name, decrypted stored password and DataString. getSearchClient builds
 * its own SELECT on Vwclient and runs it directly on CurrentDatabase. The modUsers given to the
 * constructor supplies the firm number, branch-login flag and file directory that these methods
 * read. ConfigClientMaster converts the typed client model into the string properties
 * APC_ClientMaster takes, then saves it with AddEditDelete using the model's action.
 */
using ldNSDLDLL.Class.Masters;
using Model;
using Model.Helper;
using Model.Masters;
using Model.User;
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace DataAccessLayer
{
    /// <summary>
    /// Each instance is bound to one modUsers through DALBase, and every method reads that user's
    /// login, firm and branch settings through the inherited user member, so one instance serves
    /// one logged-in user.
    /// </summary>
    public sealed class dalClientMaster : DALBase
    {
        public dalClientMaster(modUsers oUser) : base(oUser) { }

        public DataSet ClientMaster(int Currentrowno, string Conditionfiled, string Conditionstring, string Conditionvalue, Boolean ViewSignature, Boolean OnlyBoid )
        {
            // ErrorMessage starts empty, so HasError reacts only to text that ClientDetails writes
            // into it by reference.
            String ErrorMessage = string.Empty; DataSet ClientData = null;
            APC_ClientMaster objAPC_ClientMaster = new APC_ClientMaster();
            // The connection is assigned before ClientDetails is called; it is the same
            // CurrentDatabase that getSearchClient queries directly.
            objAPC_ClientMaster.OraConnection = CurrentDatabase;

            // Currentrowno and the three condition arguments go to ClientDetails unchanged,
            // together with ViewSignature and the user's FiredFrom value. Any error text left in
            // ErrorMessage is passed to ExceptionFormating.SendException; if that call returns,
            // the DataSet from ClientDetails is still the result.
            ClientData = objAPC_ClientMaster.ClientDetails(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, Currentrowno, Conditionfiled, Conditionstring, Conditionvalue, ViewSignature, user.FiredFrom, ref ErrorMessage);
            if (ExceptionFormating.HasError(ErrorMessage)) { ExceptionFormating.SendException(ErrorMessage); }

            return ClientData;
        }

        /// <summary>
        /// Searches the firm's clients by a prefix match on one named column and returns the first
        /// table of the result, holding the ten selected columns.
        /// </summary>
        public DataTable getSearchClient(string Conditionfield, string Conditionvalue)
        {
            DataSet ClientData = null;
            try
            {
                System.Text.StringBuilder Query = new System.Text.StringBuilder();
                DbCommand objCommand = null;

                // The client name is trimmed and aliased back to Cclientname, so callers see the
                // usual column name without padding.
                Query.Append("Select Cdpinternalreferenceno, Cclientboid, Trim(Cclientname) As Cclientname, Cldclientcode, ");
                Query.Append("Cbranchcode, Cfamilycode, Cgroupcode, Cdpstatusdescription, Citpannumber, Cclientmobileno ");
                // FirmNumber is formatted straight into the text, so every search is limited to
                // the logged-in firm; the trailing space keeps the next clause apart.
                Query.AppendFormat(" From Vwclient where NfirmNumber = {0} ", user.FirmNumber);
                // An empty or whitespace value adds no column filter, so every client of the firm
                // is returned, narrowed only by the branch filter below.
                if (!string.IsNullOrWhiteSpace(Conditionvalue))
                {
                    // Conditionfield goes into the SQL as a column name, so it must be a plain
                    // identifier: a letter or underscore, then letters, digits or underscores.
                    // 'Cclientname' passes, while 'a b' or a null field fails.
                    if (Conditionfield != null && Regex.IsMatch(Conditionfield, "^[A-Za-z_][A-Za-z0-9_]*$"))
                    {
                        // The value is upper-cased, trimmed and has each single quote doubled so
                        // it stays inside the string literal, and '%' turns it into a prefix match
                        // on the upper-cased, trimmed column. For example, field Cclientname with
                        // value ' ab'c ' becomes and Upper(Trim(Cclientname)) like 'AB''C%'.
                        Query.AppendFormat("and Upper(Trim({0})) like '{1}%'", Conditionfield, Conditionvalue.ToUpper().Trim().Contains("'") ? Conditionvalue.ToUpper().Trim().Replace("'", "''") : Conditionvalue.ToUpper().Trim());
                    }
                    else
                    {
                        // A rejected column name still gives a valid statement that matches no
                        // rows, so the caller gets an empty table rather than an error.
                        Query.Append("and 1 = 0 ");
                    }
                }
                // Branch logins get an extra restriction from GetBranchQuery for the Vwclient
                // view, appended after any column condition.
                if (user.IsBranchLogin) { Query.Append(GetBranchQuery("Vwclient")); }
                objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(Query));
                // ExecuteDataSet runs the text command, and the rows from the view come back in
                // the DataSet's first table.
                ClientData = CurrentDatabase.ExecuteDataSet(objCommand);

               
            }
            catch (Exception excep)
            {
                // Any exception thrown while building or running the query is passed to
                // Helper.SendException, and execution then continues to the return.
                Helper.SendException(excep);
            }
            return ClientData.Tables[0];
        }    
        
        /// <summary>
        /// Copies a client model into APC_ClientMaster and saves it, returning the string from
        /// AddEditDelete. The conversions follow fixed rules: dates become dd/MM/yyyy text or null
        /// when absent, nullable numbers become their text or "0" when absent, booleans become "1"
        /// or "0", and a few blank fields become a single space.
        /// </summary>
        public string ConfigClientMaster(modClientMaster client)
        {
            APC_ClientMaster objAPC_ClientMaster = new APC_ClientMaster();
            objAPC_ClientMaster.OraConnection = CurrentDatabase;
            objAPC_ClientMaster.icbankaccountnumber = client.CBANKACCOUNTNUMBER;
            objAPC_ClientMaster.icbankaddress1 = client.CBANKADDRESS1;
            objAPC_ClientMaster.icbankaddress2 = client.CBANKADDRESS2;
            objAPC_ClientMaster.icbankaddress3 = client.CBANKADDRESS3;
            objAPC_ClientMaster.icbankaddress4 = client.CBANKADDRESS4;
            objAPC_ClientMaster.icbankmicrcode = client.CBANKMICRCODE;
            objAPC_ClientMaster.icbankname = client.CBANKNAME;
            objAPC_ClientMaster.icbankpincode = client.CBANKPINCODE;
            objAPC_ClientMaster.icbenstatuschangereason = client.CBENSTATUSCHANGEREASON;
            objAPC_ClientMaster.icbranchcode = client.CBRANCHCODE;
            objAPC_ClientMaster.icclientaddress1 = client.CCLIENTADDRESS1;
            objAPC_ClientMaster.icclientaddress2 = client.CCLIENTADDRESS2;
            objAPC_ClientMaster.icclientaddress3 = client.CCLIENTADDRESS3;
            objAPC_ClientMaster.icclientaddress4 = client.CCLIENTADDRESS4;
            objAPC_ClientMaster.icclientboid = client.CCLIENTBOID;
            objAPC_ClientMaster.icclientfaxno = client.CCLIENTFAXNO;
            objAPC_ClientMaster.icclientmobileno = client.CCLIENTMOBILENO;
            objAPC_ClientMaster.icclientname = client.CCLIENTNAME;
            objAPC_ClientMaster.icclientpincode = client.CCLIENTPINCODE;
            objAPC_ClientMaster.icclientshortname = client.CCLIENTSHORTNAME;
            objAPC_ClientMaster.icclientstatus = client.CCLIENTSTATUS;
            objAPC_ClientMaster.icclienttelephoneno = client.CCLIENTTELEPHONENO;
            objAPC_ClientMaster.iccorrespondingbpid = client.CCORRESPONDINGBPID;
            objAPC_ClientMaster.icdpinternalreferenceno = client.CDPINTERNALREFERENCENO;
            objAPC_ClientMaster.icemailaddress = client.CEMAILADDRESS;
            objAPC_ClientMaster.icfamilycode = client.CFAMILYCODE;
            objAPC_ClientMaster.icfatherhusbandname = client.CFATHERHUSBANDNAME;
            // The file directory comes from the user, not the client model, while the file name
            // next to it comes from the model.
            objAPC_ClientMaster.icfiledirectory = user.DBFileDirectory;
            objAPC_ClientMaster.icfilename = client.CFEESFILENAME;
            objAPC_ClientMaster.icfinancetransfer = client.CFINANCETRANSFER;
            // Blank foreign correspondence address lines become a single space, so null or "  " is
            // sent as " ". The chained assignment also writes that space back into the caller's
            // client object, which means the model has changed after this method returns.
            objAPC_ClientMaster.icforcorraddress1 = client.CFORCORRADDRESS1 = string.IsNullOrWhiteSpace(client.CFORCORRADDRESS1) ? " " : client.CFORCORRADDRESS1;
            objAPC_ClientMaster.icforcorraddress2 = client.CFORCORRADDRESS2 = string.IsNullOrWhiteSpace(client.CFORCORRADDRESS2) ? " " : client.CFORCORRADDRESS2;
            objAPC_ClientMaster.icforcorraddress3 = client.CFORCORRADDRESS3 = string.IsNullOrWhiteSpace(client.CFORCORRADDRESS3) ? " " : client.CFORCORRADDRESS3;
            objAPC_ClientMaster.icforcorraddress4 = client.CFORCORRADDRESS4 = string.IsNullOrWhiteSpace(client.CFORCORRADDRESS4) ? " " : client.CFORCORRADDRESS4;
            objAPC_ClientMaster.icforcorrfaxno = client.CFORCORRFAXNO;
            objAPC_ClientMaster.icforcorrphoneno = client.CFORCORRPHONENO;
            objAPC_ClientMaster.icforcorrpincode = client.CFORCORRPINCODE;
            objAPC_ClientMaster.icitpannumber = client.CITPANNUMBER;
            objAPC_ClientMaster.icldclientcode = client.CLDCLIENTCODE;
            objAPC_ClientMaster.icmapin = client.CMAPIN;
            objAPC_ClientMaster.icguardianaddress1 = client.CGUARDIANADDRESS1;
            objAPC_ClientMaster.icguardianaddress2 = client.CGUARDIANADDRESS2;
            objAPC_ClientMaster.icguardianaddress3 = client.CGUARDIANADDRESS3;
            objAPC_ClientMaster.icguardianaddress4 = client.CGUARDIANADDRESS4;
            objAPC_ClientMaster.icguardianname = client.CGUARDIANNAME;
            objAPC_ClientMaster.icguardianpincode = client.CGUARDIANPINCODE;
            objAPC_ClientMaster.Ic1stguardianemailid = client.CGUARDIANEMAIL == string.Empty ? string.Empty : client.CGUARDIANEMAIL;
            objAPC_ClientMaster.Ic1stguardiantelno = client.CGUARDIANTELNO;
            // An absent mobile number is sent as "0" rather than null, while a value such as
            // 9876543210 is sent as "9876543210". The other guardian and nominee mobile numbers
            // below use the same rule.
            objAPC_ClientMaster.In1stguardianmobileno = !client.CGUARDIANMOBNO.HasValue ? "0" : Convert.ToString(client.CGUARDIANMOBNO);
            // Dates are sent as day/month/year text, so 5 March 2001 gives "05/03/2001", and an
            // absent date is sent as null. The '/' in the format string is the current culture's
            // date separator, so the exact text depends on the thread culture.
            objAPC_ClientMaster.idguardiandob = !client.DGUARDIANDOB.HasValue ? null : client.DGUARDIANDOB.Value.ToString("dd/MM/yyyy");
            objAPC_ClientMaster.Ic2ndguardianaddress1 = client.CSHGUARDIANADDRESS1;
            objAPC_ClientMaster.Ic2ndguardianaddress2 = client.CSHGUARDIANADDRESS2;
            objAPC_ClientMaster.Ic2ndguardianaddress3 = client.CSHGUARDIANADDRESS3;
            objAPC_ClientMaster.Ic2ndguardianaddress4 = client.CSHGUARDIANADDRESS4;
            objAPC_ClientMaster.Ic2ndminornomineeguardianname = client.CSHGUARDIANNAME;
            objAPC_ClientMaster.Ic2ndguardianpincode = client.CSHGUARDIANPINCODE;
            objAPC_ClientMaster.Ic2ndguardianemailid = client.CSHGUARDIANEMAIL == string.Empty ? string.Empty : client.CSHGUARDIANEMAIL;
            objAPC_ClientMaster.Ic2ndguardiantelno = client.CSHGUARDIANTELNO;
            objAPC_ClientMaster.In2ndguardianmobileno = !client.CSHGUARDIANMOBNO.HasValue ? "0" : Convert.ToString(client.CSHGUARDIANMOBNO);
            objAPC_ClientMaster.Ic3rdguardianaddress1 = client.CTHGUARDIANADDRESS1;
            objAPC_ClientMaster.Ic3rdguardianaddress2 = client.CTHGUARDIANADDRESS2;
            objAPC_ClientMaster.Ic3rdguardianaddress3 = client.CTHGUARDIANADDRESS3;
            objAPC_ClientMaster.Ic3rdguardianaddress4 = client.CTHGUARDIANADDRESS4;
            objAPC_ClientMaster.Ic3rdminornomineeguardianname = client.CTHGUARDIANNAME;
            objAPC_ClientMaster.Ic3rdguardianpincode = client.CTHGUARDIANPINCODE;
            objAPC_ClientMaster.Ic3rdguardianemailid = client.CTHGUARDIANEMAIL == string.Empty ? string.Empty : client.CTHGUARDIANEMAIL;
            objAPC_ClientMaster.Ic3rdguardiantelno = client.CTHGUARDIANTELNO;
            objAPC_ClientMaster.In3rdguardianmobileno = !client.CTHGUARDIANMOBNO.HasValue ? "0" : Convert.ToString(client.CTHGUARDIANMOBNO);
            objAPC_ClientMaster.icnomineeaddress1 = client.CNOMINEEADDRESS1;
            objAPC_ClientMaster.icnomineeaddress2 = client.CNOMINEEADDRESS2;
            objAPC_ClientMaster.icnomineeaddress3 = client.CNOMINEEADDRESS3;
            objAPC_ClientMaster.icnomineeaddress4 = client.CNOMINEEADDRESS4;
            objAPC_ClientMaster.icnomineeminor = client.CNOMINEEMINOR;
            objAPC_ClientMaster.icnomineename = client.CNOMINEENAME;
            objAPC_ClientMaster.icnomineepincode = client.CNOMINEEPINCODE;
            objAPC_ClientMaster.icnonominee = client.CNONOMINEE;
            // Nominee Aadhaar, email, telephone and PAN values are copied as given; of these
            // contact fields, only the mobile number gets the "0" default.
            objAPC_ClientMaster.Ic1stnomineeaadhaarid = client.CNAADHAARCARD;
            objAPC_ClientMaster.Ic1stnomineenemailid = client.CFHNEMAIL;
            objAPC_ClientMaster.Ic1stnomineentelno = client.CFHNTELEPHONENO;
            objAPC_ClientMaster.Ic1stnomineepan = client.CFHNITPANNUMBER;
            objAPC_ClientMaster.In1stnomineenmobileno = !client.CFHNMOBILENO.HasValue ? "0" : Convert.ToString(client.CFHNMOBILENO);
            // Share percentages are converted with Convert.ToString under the current culture, and
            // no "0" default is applied to them here.
            objAPC_ClientMaster.Ic1stnomineesharepercentage = Convert.ToString(client.NNOMINEESHARE);
            objAPC_ClientMaster.Ic2ndnomineename = client.CSHNOMINEENAME;
            objAPC_ClientMaster.Ic2ndnomineeaddress1 = client.CSHNOMINEEADDRESS1;
            objAPC_ClientMaster.Ic2ndnomineeaddress2 = client.CSHNOMINEEADDRESS2;
            objAPC_ClientMaster.Ic2ndnomineeaddress3 = client.CSHNOMINEEADDRESS3;
            objAPC_ClientMaster.Ic2ndnomineeaddress4 = client.CSHNOMINEEADDRESS4;
            objAPC_ClientMaster.Ic2ndnomineepincode = client.CSHNOMINEEPINCODE;
            objAPC_ClientMaster.Ic2ndnomineeaadhaarid = client.CSHNAADHAARCARD;
            objAPC_ClientMaster.Ic2ndnomineenemailid = client.CSHNEMAIL;
            objAPC_ClientMaster.Ic2ndnomineentelno = client.CSHNTELEPHONENO;
            objAPC_ClientMaster.Ic2ndnomineepan = client.CSHNITPANNUMBER;
            objAPC_ClientMaster.Ic2ndnomineesharepercentage = Convert.ToString(client.NSNOMINEESHARE);
            objAPC_ClientMaster.In2ndnomineenmobileno = !client.CSHNMOBILENO.HasValue ? "0" : Convert.ToString(client.CSHNMOBILENO);
            objAPC_ClientMaster.Iddob2ndminornominee = !client.DSNOMINEEMINORDOB.HasValue ? null : client.DSNOMINEEMINORDOB.Value.ToString("dd/MM/yyyy");
            // The same-as-first-nominee flag is sent as "1" when true and "0" when false; the
            // third nominee's flag uses the same encoding.
            objAPC_ClientMaster.In2ndnomineeguardiansame1st = client.ISSHSAMEASFIRSTNOMINEE ? "1" : "0";
            objAPC_ClientMaster.Ic3rdnomineename = client.CTHNOMINEENAME;
            objAPC_ClientMaster.Ic3rdnomineeaddress1 = client.CTHNOMINEEADDRESS1;
            objAPC_ClientMaster.Ic3rdnomineeaddress2 = client.CTHNOMINEEADDRESS2;
            objAPC_ClientMaster.Ic3rdnomineeaddress3 = client.CTHNOMINEEADDRESS3;
            objAPC_ClientMaster.Ic3rdnomineeaddress4 = client.CTHNOMINEEADDRESS4;
            objAPC_ClientMaster.Ic3rdnomineepincode = client.CTHNOMINEEPINCODE;
            objAPC_ClientMaster.Ic3rdnomineeaadhaarid = client.CTHNAADHAARCARD;
            objAPC_ClientMaster.Ic3rdnomineenemailid = client.CTHNEMAIL;
            objAPC_ClientMaster.Ic3rdnomineentelno = client.CTHNTELEPHONENO;
            objAPC_ClientMaster.Ic3rdnomineepan = client.CTHNITPANNUMBER;
            objAPC_ClientMaster.Ic3rdnomineesharepercentage = Convert.ToString(client.NTNOMINEESHARE);
            objAPC_ClientMaster.In3rdnomineenmobileno = !client.CTHNMOBILENO.HasValue ? "0" : Convert.ToString(client.CTHNMOBILENO);
            objAPC_ClientMaster.Iddob3rdminornominee = !client.DTNOMINEEMINORDOB.HasValue ? null : client.DTNOMINEEMINORDOB.Value.ToString("dd/MM/yyyy");
            objAPC_ClientMaster.In3rdnomineeguardiansame1st = client.ISTHSAMEASFIRSTNOMINEE ? "1" : "0";
            objAPC_ClientMaster.icomitbill = client.COMITBILL;
            objAPC_ClientMaster.icomitboholdingstatement = client.COMITBOHOLDINGSTATEMENT;
            objAPC_ClientMaster.icomittransactionstatement = client.COMITTRANSACTIONSTATEMENT;
            objAPC_ClientMaster.icpoafile = client.CPOAFILENAME;
            objAPC_ClientMaster.icpoaflag = client.CPOAFLAG;
            objAPC_ClientMaster.icrbireferenceno = client.CRBIREFERENCENO;
            objAPC_ClientMaster.icsebirocregistrationno = client.CSEBIROCREGISTRATIONNO;
            // When the customer sub-status code is 3, the second-holder name slot carries CHUFNAME
            // instead of CSECONDHOLDERNAME; any other code sends the second holder's name.
            objAPC_ClientMaster.icsecondholdername = client.NCUSTOMERSUBSTATUSCODE == 3 ? client.CHUFNAME : client.CSECONDHOLDERNAME;
            objAPC_ClientMaster.icshemail = client.CSHEMAIL;
            objAPC_ClientMaster.icshfatherhusbandname = client.CSHFATHERHUSBANDNAME;
            objAPC_ClientMaster.icshitpannumber = client.CSHITPANNUMBER;
            objAPC_ClientMaster.icshmapin = client.CSHMAPIN;
            objAPC_ClientMaster.icshmobileno = client.CSHMOBILENO;
            objAPC_ClientMaster.icshsmsflag = client.CSHSMSFLAG;
            objAPC_ClientMaster.icsmsfile = client.CSMSFILENAME;
            objAPC_ClientMaster.icsmsflag = client.CSMSFLAG;
            objAPC_ClientMaster.icspeedepassuser = client.CSPEEDEPASSUSER;
            objAPC_ClientMaster.icspeedescuser = client.CSPEEDESCUSER;
            objAPC_ClientMaster.icstangdinginstruction = client.CSTANDINGINSTRUCTION;
            objAPC_ClientMaster.ictaxdeductionstatus = client.CTAXDEDUCTIONSTATUS;
            objAPC_ClientMaster.icthemail = client.CTHEMAIL;
            objAPC_ClientMaster.icthfatherhusbandname = client.CTHFATHERHUSBANDNAME;
            objAPC_ClientMaster.icthirdholdername = client.CTHIRDHOLDERNAME;
            objAPC_ClientMaster.icthitpannumber = client.CTHITPANNUMBER;
            objAPC_ClientMaster.icthmapin = client.CTHMAPIN;
            objAPC_ClientMaster.icthmobileno = client.CTHMOBILENO;
            objAPC_ClientMaster.icthsmsflag = client.CTHSMSFLAG;
            // The saving user's login name is set as icusername, separately from the login passed
            // to AddEditDelete.
            objAPC_ClientMaster.icusername = user.LoginName;
            objAPC_ClientMaster.idaccountclosuredate = !client.DACCOUNTCLOSUREDATE.HasValue ? null : client.DACCOUNTCLOSUREDATE.Value.ToString("dd/MM/yyyy");
            // The opening date is formatted without a HasValue check, unlike the other dates in
            // this method.
            objAPC_ClientMaster.idaccountopeningdate = client.DACCOUNTOPENINGDATE.ToString("dd/MM/yyyy");

            objAPC_ClientMaster.iddateofbirth = !client.CLIENTDOB.HasValue ? null : client.CLIENTDOB.Value.ToString("dd/MM/yyyy");

            // The HasValue check runs first, so Convert.ToDateTime gives the same date that .Value
            // would.
            objAPC_ClientMaster.idnommindob = !client.DNOMINEEMINORDOB.HasValue ? null : Convert.ToDateTime(client.DNOMINEEMINORDOB).ToString("dd/MM/yyyy");
            objAPC_ClientMaster.idrbiapprovaldate = !client.DRBIAPPROVALDATE.HasValue ? null : client.DRBIAPPROVALDATE.Value.ToString("dd/MM/yyyy");
            objAPC_ClientMaster.idspeedeactdate = !client.DSPEEDEACTDATE.HasValue ? null : client.DSPEEDEACTDATE.Value.ToString("dd/MM/yyyy");
            // Numeric fields from here on use ToString() on the model value, so their text follows
            // the current culture's number format.
            objAPC_ClientMaster.inadvanceamount = client.NADVANCEAMOUNT.ToString();
            objAPC_ClientMaster.inautorisedsign = client.NAUTHORISEDSIGN.ToString();
            objAPC_ClientMaster.inbankaccounttype = client.NBANKACCOUNTTYPE.ToString();
            objAPC_ClientMaster.inbillingfrequency = client.NBILLFREQUENCY.ToString();
            objAPC_ClientMaster.incustomercategorycode = client.NCUSTOMERCATEGORYCODE.ToString();
            objAPC_ClientMaster.incustomeroccupation = client.NCUSTOMEROCCUPATION.ToString();
            objAPC_ClientMaster.incustomerstatuscode = client.NCUSTOMERSTATUSCODE.ToString();
            objAPC_ClientMaster.incustomersubstatuscode = client.NCUSTOMERSUBSTATUSCODE.ToString();
            // The entry method is "2" for a branch login and "0" otherwise; no other value is
            // produced here.
            objAPC_ClientMaster.inentrymethod = user.IsBranchLogin ? Convert.ToString(2) : Convert.ToString(0);
            objAPC_ClientMaster.infirmnumber = user.FirmNumber.ToString();
            objAPC_ClientMaster.inrateofinterest = client.NRATEOFINTEREST.ToString();
            objAPC_ClientMaster.inshauthorisedsign = client.NSHAUTHORISEDSIGN.ToString();
            objAPC_ClientMaster.inthauthorisedsign = client.NTHAUTHORISEDSIGN.ToString();
            // A blank group code is sent as a single space, but unlike the address lines, the
            // model's CGROUPCODE is left unchanged.
            objAPC_ClientMaster.icgroupcode = string.IsNullOrWhiteSpace(client.CGROUPCODE) ? " " : client.CGROUPCODE;
            objAPC_ClientMaster.icrgess = client.CRGESS;
            objAPC_ClientMaster.icbsda = client.CBSDA;
            objAPC_ClientMaster.icaadhaarcard = client.CAADHAARCARD;
            objAPC_ClientMaster.icshaadhaarcard = client.CSHAADHAARCARD;
            objAPC_ClientMaster.icthaadhaarcard = client.CTHAADHAARCARD;
            objAPC_ClientMaster.iccommodityflag = client.CCOMMODITYFLAG;
            // The nominee guardian value is "G" only when CMINOR is exactly "Y", with case
            // counting; "y", null or any other value gives "N".
            objAPC_ClientMaster.icnomineegaurdian = client.CMINOR == "Y" ? "G" : "N";
            objAPC_ClientMaster.icupiid = client.CUPIID;
            objAPC_ClientMaster.icaadhaarauthenticatedwithuidai = client.CAADHAARAUTHENTICATEDWITHUIDAI;
            objAPC_ClientMaster.icreasonfornonupdationofaadhaar = client.CREASONFORNONUPDATIONOFAADHAAR;
            objAPC_ClientMaster.icshaadhaarauthwithuidai = client.CSHAADHAARAUTHWITHUIDAI;
            objAPC_ClientMaster.icshreasonfornonupofaadhaar = client.CSHREASONFORNONUPOFAADHAAR;
            objAPC_ClientMaster.icthaadhaarauthwithuidai = client.CTHAADHAARAUTHWITHUIDAI;
            objAPC_ClientMaster.icthreasonfornonupofaadhaar = client.CTHREASONFORNONUPOFAADHAAR;
            // The formation date and the karta fields below follow the same rules: an absent date
            // is sent as null, and an absent number (gender, ancestral flag, Aadhaar, coparcener
            // count) is sent as "0".
            objAPC_ClientMaster.iddateofformation = !client.DDATEOFFORMATION.HasValue ? null : client.DDATEOFFORMATION.Value.ToString("dd/MM/yyyy");
            objAPC_ClientMaster.icremifile = client.CREMISSIERFILENAME;
            objAPC_ClientMaster.icfathersnameofkarta = client.CFATHERSNAMEOFKARTA;
            objAPC_ClientMaster.icnameofkarta = client.CNAMEOFKARTA;
            objAPC_ClientMaster.icpanofkarta = client.CPANOFKARTA;
            objAPC_ClientMaster.ingenderofkarta = !client.NGENDEROFKARTA.HasValue ? "0" : client.NGENDEROFKARTA.ToString();
            objAPC_ClientMaster.inancestralflag = !client.NANCESTRALFLAG.HasValue ? "0" : client.NANCESTRALFLAG.ToString();
            objAPC_ClientMaster.inaadhaarofkarta = !client.NAADHAAROFKARTA.HasValue ? "0" : client.NAADHAAROFKARTA.ToString();
            objAPC_ClientMaster.iddobofkarta = !client.DDOBOFKARTA.HasValue ? null : client.DDOBOFKARTA.Value.ToString("dd/MM/yyyy");
            objAPC_ClientMaster.innumberofcoparcenersormembers = !client.NNUMBEROFCOPARCENERSORMEMBERS.HasValue ? "0" : client.NNUMBEROFCOPARCENERSORMEMBERS.ToString();
            objAPC_ClientMaster.iccoparcenerfile = client.CCOPARCENERFILENAME;
            objAPC_ClientMaster.icecsflag = client.CECSFLAG;
            objAPC_ClientMaster.icbackofficefreeze = client.CBACKOFFICEFREEZE;
            objAPC_ClientMaster.icbackofficefreezereason = client.CBACKOFFICEFREEZEREASON;
            objAPC_ClientMaster.ickraregisterdflag = client.CKRAREGISTERDFLAG;
            objAPC_ClientMaster.icdisissueflag = client.CDISISSUEFLAG;
            objAPC_ClientMaster.icfaxindeminityflag = client.CFAXINDEMINITYFLAG;
            objAPC_ClientMaster.icshkraregisterdflag = client.CSHKRAREGISTERDFLAG;
            objAPC_ClientMaster.icthkraregisterdflag = client.CTHKRAREGISTERDFLAG;
            // The CKYC reference numbers of all three holders likewise default to "0" when absent.
            objAPC_ClientMaster.inckycrefno = !client.NCKYCREFNO.HasValue ? "0" : Convert.ToString(client.NCKYCREFNO);
            objAPC_ClientMaster.inshckycrefno = !client.NSHCKYCREFNO.HasValue ? "0" : Convert.ToString(client.NSHCKYCREFNO);
            objAPC_ClientMaster.inthckycrefno = !client.NTHCKYCREFNO.HasValue ? "0" : Convert.ToString(client.NTHCKYCREFNO);
            objAPC_ClientMaster.iccgeneralremarks = client.CGENERALREMARKS;
            objAPC_ClientMaster.Ic3rdaltemailid = client.CTHALTEMAILID;
            objAPC_ClientMaster.Ic2ndaltemailid = client.CSHALTEMAILID;
            objAPC_ClientMaster.Iccustodialflag = client.CCUSTODIAL;
            objAPC_ClientMaster.Inflagforsharepercentage = Convert.ToString(client.CSHAREEQUALITY);
            objAPC_ClientMaster.icreceiveannualreports = client.CRECEIVEANNUALREPORTS;
            objAPC_ClientMaster.icshreceiveannualreports = client.CSHRECEIVEANNUALREPORTS;
            objAPC_ClientMaster.icthreceiveannualreports = client.CTHRECEIVEANNUALREPORTS;
            objAPC_ClientMaster.icautopledgeindicator = client.CAUTOPLEDGEINDICATOR;
            objAPC_ClientMaster.icifsccode = client.CIFSCCODE;
            objAPC_ClientMaster.icaddresspreference = client.CFORCORRFLAG;
            objAPC_ClientMaster.icalternateemailid = client.CALTEMAILADDRESS;
            objAPC_ClientMaster.icemailidfamilyflag = client.CEMAILIDFAMILYFLAG;
            objAPC_ClientMaster.icestatement = client.CESTATEMENT;
            objAPC_ClientMaster.icmobilenumberfamilyflag = client.CMOBILENUMBERFAMILYFLAG;
            objAPC_ClientMaster.icpositiveconfirmation = client.CPOSITIVECONFIRMATION;
            objAPC_ClientMaster.icproofofaddresssubmitted = client.CPROOFOFADDRESSSUBMITTED;
            objAPC_ClientMaster.icsaral = client.CSARAL;
            objAPC_ClientMaster.icshemailidfamilyflag = client.CSHEMAILIDFAMILYFLAG;
            objAPC_ClientMaster.icshmobilenumberfamilyflag = client.CSHMOBILENUMBERFAMILYFLAG;
            objAPC_ClientMaster.icthmobilenumberfamilyflag = client.CTHMOBILENUMBERFAMILYFLAG;
            // The second and third holders' dates of birth use the same check-then-format rule as
            // the nominee minor date.
            objAPC_ClientMaster.idshdob = !client.DSHDOB.HasValue ? null : Convert.ToDateTime(client.DSHDOB).ToString("dd/MM/yyyy");
            objAPC_ClientMaster.idthdob = !client.DTHDOB.HasValue ? null : Convert.ToDateTime(client.DTHDOB).ToString("dd/MM/yyyy");
            objAPC_ClientMaster.Icclientstate = client.CCLIENTSTATE;
            objAPC_ClientMaster.Icclientgstno = client.CCLIENTGSTNO;
            objAPC_ClientMaster.Icclientservicestate = client.CCLIENTSERVICESTATE;
            objAPC_ClientMaster.Icforcorrstate = client.CFORCORRSTATE;
            objAPC_ClientMaster.Iccategory = client.CCUSTOMERRISKCATEGORY;
            objAPC_ClientMaster.Inaicode = Convert.ToString(client.NCUSTOMERAIDCODE);
            objAPC_ClientMaster.icgsecidtflag = client.CGSECIDT;
            // Virtual IDs for the karta, the three holders and the three nominees are copied as
            // given.
            objAPC_ClientMaster.icvidkarta = client.CKARTAVIRTUALID;
            objAPC_ClientMaster.icvidfirstholder = client.CFIRSTHOLDERVIRTUALID;
            objAPC_ClientMaster.icvidsecondholder = client.CSECONDHOLDERVIRTUALID;
            objAPC_ClientMaster.icvidthirdholder = client.CTHIRDHOLDERVIRTUALID;
            objAPC_ClientMaster.icvidfirstnominee = client.CFIRSTNOMINEEVIRTUALID;
            objAPC_ClientMaster.icvidsecondnominee = client.CSECONDNOMINEEVIRTUALID;
            objAPC_ClientMaster.icvidthirdnominee = client.CTHIRDNOMINEEVIRTUALID;


            // Before saving, a record whose icnonominee is "N" and whose three nominee names are
            // all null is switched to "Y". The test checks only for null: names null, null, null
            // turn "N" into "Y", but an empty-string name, or a first name "A", keeps "N".
            if (objAPC_ClientMaster.icnonominee == "N")
            {
                if (objAPC_ClientMaster.icnomineename == null && objAPC_ClientMaster.Ic2ndnomineename == null && objAPC_ClientMaster.Ic3rdnomineename == null)
                {
                    objAPC_ClientMaster.icnonominee = "Y";
                }
            }

            // AddEditDelete receives the model's action along with the user's credentials and
            // DataString, and its string result goes back to the caller unchanged.
            var ReturnValue = objAPC_ClientMaster.AddEditDelete(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString, client.action);
           
            return ReturnValue;
        }
    }
}
