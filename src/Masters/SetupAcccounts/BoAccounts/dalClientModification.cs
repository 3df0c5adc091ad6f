/*
 * Reads and saves client modification data for the signed-in user's firm. The lookup methods build
 * SQL text, bind the BOID, flag or reason type as named parameters, and write the firm number and
 * transaction number straight into the text. They run the SQL on CurrentDatabase and return the
 * first table of the result. The other methods give the same database to a new
 * APC_ClientModification object, along with the user's login, decrypted password, data string and
 * firm number, and pass any returned error text to ExceptionFormating. Saving goes through
 * ConfigClientModification, which first uses AssignSturct to copy the model into the parameter
 * object that AddEditDelete expects.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model;
using Model.Helper;
using Model.Masters.SetupAccounts.BoAccounts;
using Model.User;

namespace DataAccessLayer.Masters.SetupAcccounts.BoAccounts
{
    /// <summary>
    /// Data access for client modification. Every firm-scoped query and call reads the firm number
    /// from the user given to the constructor, which is passed to DALBase and read back through
    /// this.user.
    /// </summary>
    public class dalClientModification : DALBase
    {
        #region "Constructor"

        public dalClientModification(modUsers user)
            : base(user)
        {

        }

        #endregion Constructor

        #region "Methods"




        /// <summary>
        /// Get Client modification details.
        /// </summary>
        /// <param name="_ClientBOID">BOID</param>
        /// <param name="AddEdit">Flag</param>
        /// <param name="TransactioNo">Transation No</param>
        /// <returns></returns>
        public DataTable GetClientModificationPOA(string _ClientBOID, string AddEdit, long TransactioNo)
        {
            DataSet ds = null;
            StringBuilder _strSqlQuery = new StringBuilder();

            // The comparison is exact and case-sensitive. Only "Add" reads tblclpoa rows with
            // status flag E. Any other value, null included, takes the else branch and reads
            // tblnsdlclientpoadetails rows with flag A.
            if (AddEdit == "Add")
            {
                // Oracle DECODE turns a POA status of '01' into Active and every other value, null
                // included, into Closed, so callers get a label instead of the stored code.
                _strSqlQuery.AppendFormat(" select t.*,p.cpoaname, Decode(p.cpoastatus,'01','Active','Closed') As cpoastatus  from tblclpoa t, tblpoa p");
                _strSqlQuery.AppendFormat(" where t.nfirmnumber = p.nfirmnumber");
                _strSqlQuery.AppendFormat(" and t.cpoaid = p.cpoaid");
                _strSqlQuery.AppendFormat(" and p.csignatoryid='00000000'");
                // The firm number is written into the SQL text, while the BOID goes in as the
                // :ClientBOID bind parameter. Both branches use that same name, so one
                // AddInParameter call after the if serves either query.
                _strSqlQuery.AppendFormat(" and t.nfirmnumber =  {0} ", this.user.FirmNumber);
                _strSqlQuery.Append(" and t.cclientboid = :ClientBOID ");
                _strSqlQuery.AppendFormat(" and t.cstatusflag = 'E' ");
                // Rows with a deactivation date are left out, so only links that are still in
                // force come back.
                _strSqlQuery.AppendFormat(" and t.ddeactivationdate is null ");
            }
            else
            {
                // The edit branch joins the same POA master table on firm and POA id. It differs
                // from the add branch in its source table and status flag, and it can also be
                // narrowed by transaction.
                _strSqlQuery.AppendFormat(" Select t.*,p.cpoaname, Decode(p.cpoastatus,'01','Active','Closed') As cpoastatus from tblnsdlclientpoadetails t, tblpoa p");
                _strSqlQuery.AppendFormat(" where t.nfirmnumber = p.nfirmnumber");
                _strSqlQuery.AppendFormat(" and t.cpoaid = p.cpoaid");
                _strSqlQuery.AppendFormat(" and p.csignatoryid='00000000'");
                _strSqlQuery.AppendFormat(" and t.nfirmnumber =  {0} ", this.user.FirmNumber);
                _strSqlQuery.Append(" and t.cclientboid = :ClientBOID ");
                _strSqlQuery.AppendFormat(" and t.cstatusflag = 'A' ");
                _strSqlQuery.AppendFormat(" and t.ddeactivationdate is null ");
                // A transaction number of zero or below drops this filter and returns every active
                // row for the BOID. A value such as 1502 adds "and t.ntransactionno = 1502" and
                // keeps only that transaction's rows.
                if (TransactioNo > 0)
                    _strSqlQuery.AppendFormat(" and t.ntransactionno = {0} ", TransactioNo);

            }

            // Convert.ToString on the StringBuilder gives the finished SQL. ExecuteDataSet runs
            // it, and only the first table is returned, which has no rows when nothing matches.
            global::System.Data.Common.DbCommand dbCmd = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(_strSqlQuery));
            this.CurrentDatabase.AddInParameter(dbCmd, "ClientBOID", DbType.String, _ClientBOID);
            ds = this.CurrentDatabase.ExecuteDataSet(dbCmd);
            return ds.Tables[0];
        }


        /// <summary>
        /// Get Client modification details.
        /// </summary>
        /// <param name="_ClientBOID">BOID</param>
        /// <param name="AddEdit">Flag</param>
        /// <param name="TransactioNo">Transation No</param>
        /// <returns></returns>
        public DataTable getCoparcenerData(string _ClientBOID, string AddEdit, long TransactioNo)
        {
            DataSet ds = null;
            StringBuilder _strSqlQuery = new StringBuilder();

            // Same split as GetClientModificationPOA: "Add" reads tblclientcoparcenermapping and
            // any other value reads tblnsdlclientcoparcenermapping. Neither branch filters on
            // status or deactivation date.
            if (AddEdit == "Add")
            {
                _strSqlQuery.AppendFormat(" select * from tblclientcoparcenermapping");
                _strSqlQuery.AppendFormat(" where nfirmnumber = {0} ", this.user.FirmNumber);
                _strSqlQuery.Append(" and cclientboid = :ClientBOID ");
            }
            else
            {
                _strSqlQuery.AppendFormat(" select * from tblnsdlclientcoparcenermapping");
                _strSqlQuery.AppendFormat(" where nfirmnumber = {0} ", this.user.FirmNumber);
                _strSqlQuery.Append(" and cclientboid = :ClientBOID ");
                // Only the edit branch can narrow by transaction. A value of 0 returns the
                // mappings of every transaction stored for the BOID.
                if (TransactioNo > 0)
                    _strSqlQuery.AppendFormat(" and ntransactionno = {0} ", TransactioNo);
            }

            global::System.Data.Common.DbCommand dbCmd = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(_strSqlQuery));
            this.CurrentDatabase.AddInParameter(dbCmd, "ClientBOID", DbType.String, _ClientBOID);
            ds = this.CurrentDatabase.ExecuteDataSet(dbCmd);
            return ds.Tables[0];
        }



        /// <summary>
        /// Returns every change-of-karta reason row without a WHERE clause. No parameter is bound,
        /// and the user's firm number is not used, so the list is the same for every firm.
        /// </summary>
        public DataTable GetChangeOfKartaReason()
        {
            DataSet ds = null;
            StringBuilder _strSqlQuery = new StringBuilder();
            _strSqlQuery.AppendFormat(" select * from tblchangeofkartareason");
            global::System.Data.Common.DbCommand dbCmd = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(_strSqlQuery));
            ds = this.CurrentDatabase.ExecuteDataSet(dbCmd);
            return ds.Tables[0];
        }

        /// <summary>
        /// Get POA Details
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        public DataTable GetClientModificationPOALink(string flag)
        {
            DataSet ds = null;
            StringBuilder _strSqlQuery = new StringBuilder();

            // Unlike GetClientModificationPOA, this is not tied to one BOID. It lists the active
            // POA links of every client in the user's firm whose master row carries the given
            // status flag.
            _strSqlQuery.AppendFormat(" Select t.*,p.cpoaname, Decode(p.cpoastatus,'01','Active','Closed') As cpoastatus from tblnsdlclientpoadetails t, tblpoa p");
            _strSqlQuery.AppendFormat(" where t.nfirmnumber = p.nfirmnumber");
            _strSqlQuery.AppendFormat(" and t.cpoaid = p.cpoaid");
            _strSqlQuery.AppendFormat(" and p.csignatoryid='00000000'");
            _strSqlQuery.AppendFormat(" and t.nfirmnumber =  {0} ", this.user.FirmNumber);
            // The firm number is applied both to the outer rows and to the master rows in the
            // subquery. A client therefore counts only when its master row and its POA rows are in
            // the user's firm.
            _strSqlQuery.AppendFormat(" and t.cclientboid In (Select distinct cclientboid from Tblnsdlclmast where Cstatusflag = :Flag And nfirmnumber = {0}) ", user.FirmNumber);

            global::System.Data.Common.DbCommand dbCmd = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(_strSqlQuery));
            // The flag is bound by name to :Flag and compared exactly against Cstatusflag in
            // Tblnsdlclmast.
            this.CurrentDatabase.AddInParameter(dbCmd, "Flag", DbType.String, flag);
            ds = this.CurrentDatabase.ExecuteDataSet(dbCmd);
            return ds.Tables[0];

        }

        /// <summary>
        /// Get Client modification details.
        /// </summary>
        /// <param name="_RequestNo"></param>
        /// <param name="_ClientBOID"></param>
        /// <param name="flag"></param>
        /// <returns></returns>
        public DataTable GetClientModification(int _RequestNo, string _ClientBOID, string flag)
        {
            System.Data.DataTable dtRecords = null;
            string _Error = string.Empty;

            // A new APC_ClientModification is created for each call and given this class's
            // database, so it works against the same database as the SQL queries above.
            ldNSDLDLL.Class.Masters.APC_ClientModification _objMaster = new ldNSDLDLL.Class.Masters.APC_ClientModification();
            _objMaster.OraConnection = this.CurrentDatabase;

            // The stored password is decrypted just before the call. The request number, BOID and
            // flag are passed through as given, and any error text comes back through the ref
            // _Error string.
            dtRecords = _objMaster.ClientModification(this.user.LoginName, EncryptionUtility.Decrypt(this.user.Password), this.user.DataString, this.user.FirmNumber, _RequestNo, _ClientBOID, flag, this.user.FiredFrom, ref _Error);

            // The returned text goes to SendException only when HasError judges it to be an error.
            // Otherwise the table from ClientModification is returned unchanged.
            if (ExceptionFormating.HasError(_Error))
                ExceptionFormating.SendException(_Error);

            return dtRecords;
        }

        /// <summary>
        /// Get Client modification details.
        /// </summary>
        /// <param name="_ClientBOID"></param>
        /// <returns></returns>
        public DataTable GetClientModificationOnAdd(string _ClientBOID)
        {
            System.Data.DataTable dtRecords = null;
            string _Error = string.Empty;

            ldNSDLDLL.Class.Masters.APC_ClientModification _objMaster = new ldNSDLDLL.Class.Masters.APC_ClientModification();
            _objMaster.OraConnection = this.CurrentDatabase;

            // The add query receives a fixed request number of 0 and no flag, so the BOID is the
            // only input the caller controls.
            dtRecords = _objMaster.ClientModificationAddQuery(this.user.LoginName, EncryptionUtility.Decrypt(this.user.Password), this.user.DataString, this.user.FirmNumber, 0, _ClientBOID, this.user.FiredFrom, ref _Error);

            if (ExceptionFormating.HasError(_Error))
                ExceptionFormating.SendException(_Error);

            return dtRecords;
        }

        /// <summary>
        /// Add / Edit/ Delete Cleint modification 
        /// </summary>
        /// <param name="_modClientModofication"></param>
        /// <returns></returns>
        public string ConfigClientModification(modClientModofication _modClientModofication)
        {
            string _Error = string.Empty;

            ldNSDLDLL.Class.Masters.APC_ClientModification _objMaster = new ldNSDLDLL.Class.Masters.APC_ClientModification();
            _objMaster.OraConnection = this.CurrentDatabase;

            // The model must be converted before the call, because AddEditDelete takes an
            // IClientModificationSaveParametres object rather than the model.
            ldNSDLDLL.Class.Masters.IClientModificationSaveParametres _objStore = this.AssignSturct(_modClientModofication);
           

            // _Error is passed by ref and also overwritten by the return value, so what this
            // method returns is exactly what AddEditDelete returns. STATUS from the model is
            // passed as its own argument, outside the parameter object.
            _Error = _objMaster.AddEditDelete(this.user.LoginName, EncryptionUtility.Decrypt(this.user.Password), this.user.DataString, this.user.FirmNumber, _modClientModofication.STATUS, _objStore, ref _Error);

            if (ExceptionFormating.HasError(_Error))
                ExceptionFormating.SendException(_Error);

            // The same text goes back to the caller whether or not HasError counted it as an
            // error.
            return _Error;
        }

        /// <summary>
        /// Get Client Modify Account ID
        /// </summary>
        /// <param name="_BOID"></param>
        /// <param name="_RequestNo"></param>
        /// <returns></returns>
        public DataTable GetClientModifyAccID(string _BOID,int _RequestNo, string flag)
        {
            System.Data.DataTable dtRecords = null;
            string _Error = string.Empty;
            _RequestNo = 0;

            ldNSDLDLL.Class.Masters.APC_ClientModification _objMaster = new ldNSDLDLL.Class.Masters.APC_ClientModification();
            _objMaster.OraConnection = this.CurrentDatabase;

            // Same ClientModification call as GetClientModification. The BOID and flag come from
            // the caller.
            dtRecords = _objMaster.ClientModification(this.user.LoginName, EncryptionUtility.Decrypt(this.user.Password), this.user.DataString, this.user.FirmNumber, _RequestNo, _BOID, flag, this.user.FiredFrom, ref _Error);

            if (ExceptionFormating.HasError(_Error))
                ExceptionFormating.SendException(_Error);

            return dtRecords;
        }

        /// <summary>
        /// Get Client Modify In List
        /// </summary>
        /// <returns></returns>
        public DataTable GetClientModifyList()
        {
            System.Data.DataTable dtRecords = null;
            string _Error = string.Empty;

            ldNSDLDLL.Class.Masters.APC_ClientModification _objMaster = new ldNSDLDLL.Class.Masters.APC_ClientModification();
            _objMaster.OraConnection = this.CurrentDatabase;

            // Passing 0 for the request number and empty strings for both BOID and flag is the
            // only difference from GetClientModification.
            dtRecords = _objMaster.ClientModification(this.user.LoginName, EncryptionUtility.Decrypt(this.user.Password), this.user.DataString, this.user.FirmNumber, 0, string.Empty, string.Empty, this.user.FiredFrom, ref _Error);

            if (ExceptionFormating.HasError(_Error))
                ExceptionFormating.SendException(_Error);

            return dtRecords;
        }

        /// <summary>
        /// Get Reason type details
        /// </summary>
        /// <param name="vReasonType">Reason type</param>
        /// <returns>Data table containing reason type details</returns>
        public DataTable GetClosureReasonType(string vReasonType)
        {
            StringBuilder _mStrsqlQuery = new StringBuilder();
            DataSet ds = null;

            try
            {
                _mStrsqlQuery.Append(" Select * from tblClModificationReasonCode ");

                // A null, empty or blank reason type leaves out the WHERE clause and returns every
                // reason code. The same test guards the parameter below, so the command never
                // carries a bind variable that the SQL does not use.
                if (!string.IsNullOrWhiteSpace(vReasonType))
                    _mStrsqlQuery.Append(" where creasontype = :ReasonType ");
                global::System.Data.Common.DbCommand dbCmd = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(_mStrsqlQuery));
                if (!string.IsNullOrWhiteSpace(vReasonType))
                    this.CurrentDatabase.AddInParameter(dbCmd, "ReasonType", DbType.String, vReasonType);
                ds = this.CurrentDatabase.ExecuteDataSet(dbCmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Lists every client name-change reason code from tblClientNameChangeReasonCode,
        /// unfiltered and not scoped to the firm.
        /// </summary>
        public DataTable GetNameChangeReasonCode()
        {
            StringBuilder _mStrsqlQuery = new StringBuilder();
            DataSet ds = null;

            try
            {
                _mStrsqlQuery.Append(" Select * from tblClientNameChangeReasonCode ");
                global::System.Data.Common.DbCommand dbCmd = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(_mStrsqlQuery));
                ds = this.CurrentDatabase.ExecuteDataSet(dbCmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Assign the updated data to Custom DataType
        /// </summary>
        /// <param name="_UpdatedData"></param>
        /// <returns></returns>
        private ldNSDLDLL.Class.Masters.IClientModificationSaveParametres AssignSturct(modClientModofication _UpdatedData)
        {
            ldNSDLDLL.Class.Masters.IClientModificationSaveParametres ICsaveData = new ldNSDLDLL.Class.Masters.IClientModificationSaveParametres();
            ICsaveData.Bankaccno = _UpdatedData.CBANKACCOUNTNO;
            ICsaveData.Bankadd1 = _UpdatedData.CBANKADDRESS1;
            ICsaveData.Bankadd2 = _UpdatedData.CBANKADDRESS2;
            ICsaveData.Bankadd3 = _UpdatedData.CBANKADDRESS3;
            ICsaveData.Bankadd4 = _UpdatedData.CBANKADDRESS4;
            ICsaveData.Bankifsccode = _UpdatedData.CIFSC;
            ICsaveData.Bankmicrcode = _UpdatedData.CMICRCODE;
            ICsaveData.Bankname = _UpdatedData.CBANKNAME;
            ICsaveData.Bankpin = _UpdatedData.CBANKPINCODE;
            ICsaveData.Banktype = Convert.ToString(_UpdatedData.CBANKACCOUNTTYPE);
            ICsaveData.Clientadd1 = _UpdatedData.CCLIENTADDRESS1;
            ICsaveData.Clientadd2 = _UpdatedData.CCLIENTADDRESS2;
            ICsaveData.Clientadd3 = _UpdatedData.CCLIENTADDRESS3;
            ICsaveData.Clientadd4 = _UpdatedData.CCLIENTADDRESS4;
            ICsaveData.Clientappdate = _UpdatedData.CRBIAPPDATE;
            ICsaveData.Clientrefno = _UpdatedData.CRBIREFNO;
            ICsaveData.Clientregno = _UpdatedData.CSEBIREGNO;
            ICsaveData.Clientauth = _UpdatedData.CCLIENTAUTHFLAG;
            ICsaveData.Clientboid = _UpdatedData.CCLIENTBOID;
            ICsaveData.Clientclosurereason = _UpdatedData.CCLIENTCLOSUREREASON;
            ICsaveData.Clientclose = _UpdatedData.Clientclose;
            ICsaveData.Clientcommodity = _UpdatedData.CCLIENTCOMMODITYFLAG;
            ICsaveData.Clientdedstatus = _UpdatedData.CTAXDEDCSTATUS;
            // A missing date becomes null rather than text, and a date such as 5 March 1990
            // becomes 05/03/1990. The / in a custom format is replaced by the current culture's
            // date separator, so the text follows the thread culture.
            ICsaveData.Clientdob = !_UpdatedData.DCLIENTDOB.HasValue ? null : _UpdatedData.DCLIENTDOB.Value.ToString("dd/MM/yyyy");
            ICsaveData.Clientemail = _UpdatedData.CCLIENTEMAILID;
            ICsaveData.Clientfax = _UpdatedData.CCLIENTFAXNO;
            ICsaveData.Clientfcpin = _UpdatedData.CCLIENTFORCORPINCODE;
            ICsaveData.Clientfctel = _UpdatedData.CCLIENTFORCORPHONENO;
            ICsaveData.Clientfctype = _UpdatedData.CCLIENTADDINDICATOR;
            ICsaveData.Clientfhname = _UpdatedData.CCLIENTFATHERHUSBANDNAME;
            ICsaveData.Clientinst = _UpdatedData.CSTANDINGINSTRUCTION;
            ICsaveData.Clientmobile = _UpdatedData.CCLIENTMOBILENO;
            ICsaveData.Clientname = _UpdatedData.CCLIENTNAME;
            ICsaveData.Clientnonominee = _UpdatedData.CCLIENTNONOMINATIONFLAG;
            // An occupation code of -1 is sent as a single space rather than "-1". Any other
            // value, such as 12, is sent as "12".
            ICsaveData.Clientoccupation = _UpdatedData.COCCUPATIONCODE == -1 ? " " : Convert.ToString(_UpdatedData.COCCUPATIONCODE);
            ICsaveData.Clientpan = _UpdatedData.CCLIENTPAN;
            ICsaveData.Clientpin = _UpdatedData.CCLIENTPINCODE;
            ICsaveData.Clientshortname = _UpdatedData.CCLIENTSHORTNAME;
            ICsaveData.Clientsms = _UpdatedData.CCLIENTSMS;
            ICsaveData.Clienttel = _UpdatedData.CCLIENTPHONENO;
            ICsaveData.Guardianadd1 = _UpdatedData.CMINORNOMINEEGUARDIANADD1;
            ICsaveData.Guardianadd2 = _UpdatedData.CMINORNOMINEEGUARDIANADD2;
            ICsaveData.Guardianadd3 = _UpdatedData.CMINORNOMINEEGUARDIANADD3;
            ICsaveData.Guardianadd4 = _UpdatedData.CMINORNOMINEEGUARDIANADD4;
            ICsaveData.Guardianname = _UpdatedData.CMINORNOMINEEGUARDIANNAME;
            ICsaveData.Guardianpin = _UpdatedData.CMINORNOMINEEGUARDIANPINCODE;
            ICsaveData.Nomineeadd1 = _UpdatedData.CNOMINEEADDRESS1;
            ICsaveData.Nomineeadd2 = _UpdatedData.CNOMINEEADDRESS2;
            ICsaveData.Nomineeadd3 = _UpdatedData.CNOMINEEADDRESS3;
            ICsaveData.Nomineeadd4 = _UpdatedData.CNOMINEEADDRESS4;
            // This nominee date arrives as a string. Blank or whitespace gives null; otherwise
            // Convert.ToDateTime parses it with the current culture and throws FormatException on
            // text it cannot read.
            ICsaveData.Nomineedob = string.IsNullOrWhiteSpace(_UpdatedData.CMINORNOMINEEDOB) ? null : Convert.ToDateTime(_UpdatedData.CMINORNOMINEEDOB).ToString("dd/MM/yyyy");
            ICsaveData.Nomineename = _UpdatedData.CNOMINEEGUARDIANNAME;
            ICsaveData.Nomineenomineeminor = _UpdatedData.CMINORNOMINEEINDICATOR;
            ICsaveData.Nomineepin = _UpdatedData.CNOMINEEPINCODE;
            ICsaveData.Alternateemailid = _UpdatedData.ClientAltEmailID;
            ICsaveData.Secondauth = _UpdatedData.CSECONDHOLDERAUTHFLAG;
            ICsaveData.Secondemail = _UpdatedData.CSECONDHOLDEREMAILID;
            ICsaveData.Secondfh = _UpdatedData.CSECONDHOLDERFATHERHUSBANDNAME;
            ICsaveData.Secondmobile = _UpdatedData.CSECONDHOLDERMOBILENO;
            ICsaveData.Secondname = _UpdatedData.CSECONDHOLDERNAME;
            ICsaveData.Secondpan = _UpdatedData.CSECONDHOLDERPAN;
            ICsaveData.Secondsms = _UpdatedData.CSECONDHOLDERSMS;
            // A zero, negative or null reason code becomes an empty string, because a lifted
            // comparison of null with 0 is false. A code of 3 becomes "3". The same rule applies
            // to all three holders.
            ICsaveData.Namechangereasonfirstholder = _UpdatedData.CNAMECHANGERREASONFIRSTHOLDER > 0 && _UpdatedData.CNAMECHANGERREASONFIRSTHOLDER != null ? Convert.ToString(_UpdatedData.CNAMECHANGERREASONFIRSTHOLDER) : "";
            ICsaveData.Namechangereasonsecondholder = _UpdatedData.CNAMECHANGERREASONSECONDHOLDER > 0 && _UpdatedData.CNAMECHANGERREASONSECONDHOLDER != null ? Convert.ToString(_UpdatedData.CNAMECHANGERREASONSECONDHOLDER) : "";
            ICsaveData.Namechangereasonthirdholder = _UpdatedData.CNAMECHANGERREASONTHIRDHOLDER > 0 && _UpdatedData.CNAMECHANGERREASONTHIRDHOLDER != null ? Convert.ToString(_UpdatedData.CNAMECHANGERREASONTHIRDHOLDER) : "";
            ICsaveData.Thirdauth = _UpdatedData.CTHIRDHOLDERAUTHFLAG;
            ICsaveData.Thirdemail = _UpdatedData.CTHIRDHOLDEREMAILID;
            ICsaveData.Thirdfh = _UpdatedData.CTHIRDHOLDERFATHERHUSBANDNAME;
            ICsaveData.Thirdmobile = _UpdatedData.CTHIRDHOLDERMOBILENO;
            ICsaveData.Thirdname = _UpdatedData.CTHIRDHOLDERNAME;
            ICsaveData.Thirdpan = _UpdatedData.CTHIRDHOLDERPAN;
            ICsaveData.Thirdsms = _UpdatedData.CTHIRDHOLDERSMS;
            // Convert narrows the transaction number to Int32 and throws if the value does not
            // fit.
            ICsaveData.Transactionno = Convert.ToInt32(_UpdatedData.NTRANSACTIONNO);
            ICsaveData.Clientfcadd1 = _UpdatedData.CCLIENTFORCORADDRESS1;
            ICsaveData.Clientfcadd2 = _UpdatedData.CCLIENTFORCORADDRESS2;
            ICsaveData.Clientfcadd3 = _UpdatedData.CCLIENTFORCORADDRESS3;
            ICsaveData.Clientfcadd4 = _UpdatedData.CCLIENTFORCORADDRESS4;
            ICsaveData.Clientfcpin = _UpdatedData.CCLIENTFORCORPINCODE;
            ICsaveData.Clientfctel = _UpdatedData.CCLIENTFORCORPHONENO;
            ICsaveData.Clientfcfax = _UpdatedData.CCLIENTFORCORFAXNO;

            // The second and third nominees' nullable birth dates follow the same rule as the
            // client's date of birth: null stays null, and any other date becomes dd/MM/yyyy text.
            ICsaveData.Icdob2ndminornominee = !_UpdatedData.DSNOMINEEMINORDOB.HasValue ? null : Convert.ToDateTime(_UpdatedData.DSNOMINEEMINORDOB).ToString("dd/MM/yyyy");
            ICsaveData.Icdob3rdminornominee = !_UpdatedData.DTNOMINEEMINORDOB.HasValue ? null : Convert.ToDateTime(_UpdatedData.DTNOMINEEMINORDOB).ToString("dd/MM/yyyy");

            ICsaveData.Referenceno = _UpdatedData.CREFERENCENO;
            ICsaveData.Rgessflag = _UpdatedData.CRGESS;
            ICsaveData.BSDA = _UpdatedData.CBSDA;
            ICsaveData.Estatement = _UpdatedData.CESTATEMENT;
            ICsaveData.Receiveannualreports = _UpdatedData.CRECEIVEANNUALREPORTS;
            ICsaveData.Emailidfamilyflag = _UpdatedData.CEMAILIDFAMILYFLAG;
            ICsaveData.Mobilenumberfamilyflag = _UpdatedData.CMOBILENUMBERFAMILYFLAG;
            ICsaveData.Proofofaddresssubmitted = _UpdatedData.CPROOFOFADDRESSSUBMITTED;
            ICsaveData.Positiveconfirmation = _UpdatedData.CPOSITIVECONFIRMATION;
            ICsaveData.Saral = _UpdatedData.CSARAL;

            // Second-holder fields mirror the first holder's annual-report and family email and
            // mobile flags. The birth date uses the same null-or-dd/MM/yyyy conversion, and the
            // third-holder block below repeats this pattern.
            ICsaveData.Shreceiveannualreports = _UpdatedData.CSHRECEIVEANNUALREPORTS;
            ICsaveData.Dobsecondholder = !_UpdatedData.DSHDOB.HasValue ? null : Convert.ToDateTime(_UpdatedData.DSHDOB).ToString("dd/MM/yyyy");
            ICsaveData.Shemailidfamilyflag = _UpdatedData.CSHEMAILIDFAMILYFLAG;
            ICsaveData.Shmobilenumberfamilyflag = _UpdatedData.CSHMOBILENUMBERFAMILYFLAG;

            ICsaveData.Threceiveannualreports = _UpdatedData.CTHRECEIVEANNUALREPORTS;
            ICsaveData.Dobthirdholder = !_UpdatedData.DTHDOB.HasValue ? null : Convert.ToDateTime(_UpdatedData.DTHDOB).ToString("dd/MM/yyyy");
            ICsaveData.Themailidfamilyflag = _UpdatedData.CTHEMAILIDFAMILYFLAG;
            ICsaveData.Thmobilenumberfamilyflag = _UpdatedData.CTHMOBILENUMBERFAMILYFLAG;


            ICsaveData.Clmodificationclosurereason = _UpdatedData.CLMODIFICATIONCLOSUREREASON;
            ICsaveData.Ic1stguardianemailid = _UpdatedData.CGUARDIANEMAIL;
            // Numeric contact fields go through Convert.ToString, so a mobile number is sent as
            // its digits rather than as a number.
            ICsaveData.Ic1stguardianmobileno = Convert.ToString(_UpdatedData.CGUARDIANMOBNO);
            ICsaveData.Ic1stguardiantelno = _UpdatedData.CGUARDIANTELNO;
            ICsaveData.Ic1stnomineeaadhaarid = _UpdatedData.CNAADHAARCARD;
            ICsaveData.Ic1stnomineenemailid = _UpdatedData.CFHNEMAIL;
            ICsaveData.Ic1stnomineenmobileno = Convert.ToString(_UpdatedData.CFHNMOBILENO);
            ICsaveData.Ic1stnomineentelno = _UpdatedData.CFHNTELEPHONENO;
            ICsaveData.Ic1stnomineepan = _UpdatedData.CFHNITPANNUMBER;
            // Nominee share percentages are sent as text the same way. Any fractional part is
            // written by Convert.ToString using the current culture's decimal separator.
            ICsaveData.Ic1stnomineesharepercentage = Convert.ToString(_UpdatedData.NNOMINEESHARE);
            ICsaveData.Ic2ndaltemailid = _UpdatedData.CSHALTEMAILID;
            ICsaveData.Ic2ndguardianaddress1 = _UpdatedData.CSHGUARDIANADDRESS1;
            ICsaveData.Ic2ndguardianaddress2 = _UpdatedData.CSHGUARDIANADDRESS2;
            ICsaveData.Ic2ndguardianaddress3 = _UpdatedData.CSHGUARDIANADDRESS3;
            ICsaveData.Ic2ndguardianaddress4 = _UpdatedData.CSHGUARDIANADDRESS4;
            ICsaveData.Ic2ndguardianemailid = _UpdatedData.CSHGUARDIANEMAIL;
            ICsaveData.Ic2ndguardianmobileno = Convert.ToString(_UpdatedData.CSHGUARDIANMOBNO);
            ICsaveData.Ic2ndguardianpincode = _UpdatedData.CSHGUARDIANPINCODE;
            ICsaveData.Ic2ndguardiantelno = _UpdatedData.CSHGUARDIANTELNO;
            ICsaveData.Ic2ndminornomineeguardianname = _UpdatedData.CSHGUARDIANNAME;
            ICsaveData.Ic2ndnomineeaadhaarid = _UpdatedData.CSHNAADHAARCARD;
            ICsaveData.Ic2ndnomineeaddress1 = _UpdatedData.CSHNOMINEEADDRESS1;
            ICsaveData.Ic2ndnomineeaddress2 = _UpdatedData.CSHNOMINEEADDRESS2;
            ICsaveData.Ic2ndnomineeaddress3 = _UpdatedData.CSHNOMINEEADDRESS3;
            ICsaveData.Ic2ndnomineeaddress4 = _UpdatedData.CSHNOMINEEADDRESS4;
            // These flags are copied as given. This method does not use them to replace second or
            // third nominee guardian details with the first nominee's details.
            ICsaveData.Ic2ndnomineeguardiansame1st = _UpdatedData.ISSHSAMEASFIRSTNOMINEE;
            ICsaveData.Ic2ndnomineename = _UpdatedData.CSHNOMINEENAME;
            ICsaveData.Ic2ndnomineenemailid = _UpdatedData.CSHNEMAIL;
            ICsaveData.Ic2ndnomineenmobileno = Convert.ToString(_UpdatedData.CSHNMOBILENO);
            ICsaveData.Ic2ndnomineentelno = _UpdatedData.CSHNTELEPHONENO;
            ICsaveData.Ic2ndnomineepan = _UpdatedData.CSHNITPANNUMBER;
            ICsaveData.Ic2ndnomineepincode = _UpdatedData.CSHNOMINEEPINCODE;
            ICsaveData.Ic2ndnomineesharepercentage = Convert.ToString(_UpdatedData.NSNOMINEESHARE);
            ICsaveData.Ic3rdaltemailid = _UpdatedData.CTHALTEMAILID;
            ICsaveData.Ic3rdguardianaddress1 = _UpdatedData.CTHGUARDIANADDRESS1;
            ICsaveData.Ic3rdguardianaddress2 = _UpdatedData.CTHGUARDIANADDRESS2;
            ICsaveData.Ic3rdguardianaddress3 = _UpdatedData.CTHGUARDIANADDRESS3;
            ICsaveData.Ic3rdguardianaddress4 = _UpdatedData.CTHGUARDIANADDRESS4;
            ICsaveData.Ic3rdguardianemailid = _UpdatedData.CTHGUARDIANEMAIL;
            ICsaveData.Ic3rdguardianmobileno = Convert.ToString(_UpdatedData.CTHGUARDIANMOBNO);
            ICsaveData.Ic3rdguardianpincode = _UpdatedData.CTHGUARDIANPINCODE;
            ICsaveData.Ic3rdguardiantelno = _UpdatedData.CTHGUARDIANTELNO;
            ICsaveData.Ic3rdminornomineeguardianname = _UpdatedData.CTHGUARDIANNAME;
            ICsaveData.Ic3rdnomineeaadhaarid = _UpdatedData.CTHNAADHAARCARD;
            ICsaveData.Ic3rdnomineeaddress1 = _UpdatedData.CTHNOMINEEADDRESS1;
            ICsaveData.Ic3rdnomineeaddress2 = _UpdatedData.CTHNOMINEEADDRESS2;
            ICsaveData.Ic3rdnomineeaddress3 = _UpdatedData.CTHNOMINEEADDRESS3;
            ICsaveData.Ic3rdnomineeaddress4 = _UpdatedData.CTHNOMINEEADDRESS4;
            ICsaveData.Ic3rdnomineeguardiansame1st = _UpdatedData.ISTHSAMEASFIRSTNOMINEE;
            ICsaveData.Ic3rdnomineename = _UpdatedData.CTHNOMINEENAME;
            ICsaveData.Ic3rdnomineenemailid = _UpdatedData.CTHNEMAIL;
            ICsaveData.Ic3rdnomineenmobileno = Convert.ToString(_UpdatedData.CTHNMOBILENO);
            ICsaveData.Ic3rdnomineentelno = _UpdatedData.CTHNTELEPHONENO;
            ICsaveData.Ic3rdnomineepan = _UpdatedData.CTHNITPANNUMBER;
            ICsaveData.Ic3rdnomineepincode = _UpdatedData.CTHNOMINEEPINCODE;
            ICsaveData.Ic3rdnomineesharepercentage = Convert.ToString(_UpdatedData.NTNOMINEESHARE);

            // UPI id and the per-holder Aadhaar authentication flags and non-updation reasons are
            // plain copies with no conversion.
            ICsaveData.icupiid = _UpdatedData.CUPIID;
            ICsaveData.icaadhaarauthenticatedwithuidai = _UpdatedData.CAADHAARAUTHENTICATEDWITHUIDAI;
            ICsaveData.icreasonfornonupdationofaadhaar = _UpdatedData.CREASONFORNONUPDATIONOFAADHAAR;
            ICsaveData.icshaadhaarauthwithuidai = _UpdatedData.CSHAADHAARAUTHWITHUIDAI;
            ICsaveData.icshreasonfornonupofaadhaar = _UpdatedData.CSHREASONFORNONUPOFAADHAAR;
            ICsaveData.icthaadhaarauthwithuidai = _UpdatedData.CTHAADHAARAUTHWITHUIDAI;
            ICsaveData.icthreasonfornonupofaadhaar = _UpdatedData.CTHREASONFORNONUPOFAADHAAR;
            // The formation date and the karta's birth date below use the same null-or-dd/MM/yyyy
            // conversion as the other nullable dates.
            ICsaveData.iddateofformation = !_UpdatedData.DDATEOFFORMATION.HasValue ? null : _UpdatedData.DDATEOFFORMATION.Value.ToString("dd/MM/yyyy");
            ICsaveData.icfathersnameofkarta = _UpdatedData.CFATHERSNAMEOFKARTA;
            ICsaveData.icnameofkarta = _UpdatedData.CNAMEOFKARTA;
            ICsaveData.icpanofkarta = _UpdatedData.CPANOFKARTA;
            // A missing karta gender, ancestral flag, karta Aadhaar or coparcener count is sent as
            // "0", not as null or an empty string. A present value is sent through ToString.
            ICsaveData.ingenderofkarta = _UpdatedData.NGENDEROFKARTA != null ? _UpdatedData.NGENDEROFKARTA.ToString() : "0";
            ICsaveData.inancestralflag = _UpdatedData.NANCESTRALFLAG != null ? _UpdatedData.NANCESTRALFLAG.ToString() : "0";
            ICsaveData.inaadhaarofkarta = _UpdatedData.NAADHAAROFKARTA == null ? "0" : _UpdatedData.NAADHAAROFKARTA.ToString();
            ICsaveData.iddobofkarta = !_UpdatedData.DDOBOFKARTA.HasValue ? null : _UpdatedData.DDOBOFKARTA.Value.ToString("dd/MM/yyyy");
            ICsaveData.innumberofcoparcenersormembers = _UpdatedData.NNUMBEROFCOPARCENERSORMEMBERS == null ? "0" : _UpdatedData.NNUMBEROFCOPARCENERSORMEMBERS.ToString();
            ICsaveData.iccoparcenerfile = _UpdatedData.CCOPARCENERFILENAME;
            // The coparcener-modify flag is derived rather than copied. It is Y when a coparcener
            // file name is present and N when the name is null, empty or blank.
            ICsaveData.iciscoparcenermodify = string.IsNullOrWhiteSpace(_UpdatedData.CCOPARCENERFILENAME) ? "N" : "Y";
            ICsaveData.iddocumentreceiveddate = !_UpdatedData.DDOCUMENTRECEIVEDDATE.HasValue ? null : _UpdatedData.DDOCUMENTRECEIVEDDATE.Value.ToString("dd/MM/yyyy");
            ICsaveData.Iccustodialflag = _UpdatedData.CCUSTODIAL;
            // Y and N are translated to "1" and "0". Any other value, null included, passes
            // through unchanged.
            ICsaveData.Icflagforsharepercentage = _UpdatedData.CSHAREEQUALITY == "Y" ? "1" : _UpdatedData.CSHAREEQUALITY == "N" ? "0" : _UpdatedData.CSHAREEQUALITY;
            ICsaveData.Firstholderaadhaar = _UpdatedData.CAADHAARCARD;
            ICsaveData.Secondholderaadhaar = _UpdatedData.CSHAADHAARCARD;
            ICsaveData.Thirdholderaadhaar = _UpdatedData.CTHAADHAARCARD;
            // The file directory comes from the signed-in user, not the model. The same model
            // saved by users with different DBFileDirectory values therefore carries different
            // paths.
            ICsaveData.Filedirectory = this.user.DBFileDirectory;
            // Like the coparcener flag, the POA-modify flag is Y only when a non-blank file name
            // is given.
            ICsaveData.Ispoamodify = string.IsNullOrWhiteSpace(_UpdatedData.CFILENAME) ? "N" : "Y";
            ICsaveData.Filename = _UpdatedData.CFILENAME;
            
            // The remaining fields, the G-Sec flag and the virtual ids of the karta, holders and
            // nominees, are copied as given.
            ICsaveData.icgsecidtflag = _UpdatedData.CGSECIDT;
            ICsaveData.icvidkarta = _UpdatedData.CKARTAVIRTUALID;
            ICsaveData.icvidfirstholder = _UpdatedData.CFIRSTHOLDERVIRTUALID;
            ICsaveData.icvidsecondholder = _UpdatedData.CSECONDHOLDERVIRTUALID;
            ICsaveData.icvidthirdholder = _UpdatedData.CTHIRDHOLDERVIRTUALID;
            ICsaveData.icvidfirstnominee = _UpdatedData.CFIRSTNOMINEEVIRTUALID;
            ICsaveData.icvidsecondnominee = _UpdatedData.CSECONDNOMINEEVIRTUALID;
            ICsaveData.icvidthirdnominee = _UpdatedData.CTHIRDNOMINEEVIRTUALID;

            return ICsaveData;
        }
        #endregion
    }
}
