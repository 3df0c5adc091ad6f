/*
 * Handles the data for login and session setup. It lists the companies a user may pick, checks
 * credentials through APC_Login, and loads the menu rights, company details, logo, FTP settings,
 * user settings and firm parameters. Most queries are keyed by the firm number or login name on
 * the shared user object, so those fields must be set before the calls. getCheckLogin reports
 * through out parameters and catches its own errors. The DataTable readers pass exceptions to
 * Helper.SendException and then return the first table of the result.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using CYLEDOR.DAL;
using Model.Login;
using Model.User;
using Model;
using ldNSDLDLL;
using ldNSDLDLL.Class.Utility;
using Model.Helper;

namespace DataAccessLayer
{
    public sealed class dalLogin : DALBase
    {
        public dalLogin(Model.User.modUsers oUser) : base(oUser) { }

        /// <summary>
        /// Finds the firms that this login is restricted from, then lists every company joined to
        /// its setup row, excluding those firms. The list is ordered by DP id and then financial
        /// year, both descending.
        /// </summary>
        public DataTable GetAuthenticated()
        {
            System.Data.DataSet ds = null;

            DbCommand objDBCommand = null;

            try
            {
                StringBuilder strSql = new StringBuilder();
                string strExclusiveCompany = string.Empty;

                strSql.Append("Select Distinct Nfirmnumber From Tblusercompanypermission Where Cusername = :loginname And Crestrict = 'Y' ");
                objDBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSql));
                // The login name is upper-cased before the comparison, so Cusername must be stored
                // in upper case to match.
                CurrentDatabase.AddInParameter(objDBCommand, "loginname", DbType.String, user.LoginName.ToUpper());
                ds = CurrentDatabase.ExecuteDataSet(objDBCommand);

                if (ds != null && ds.Tables.Count > 0)
                {
                    // Builds a comma-separated list of firm numbers. For example, firms 3 and 7
                    // give "3,7," and the trailing comma is removed to leave "3,7".
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        strExclusiveCompany += dr["Nfirmnumber"] + ",";
                    }

                    if (strExclusiveCompany.EndsWith(","))
                        strExclusiveCompany = strExclusiveCompany.Substring(0, strExclusiveCompany.Length - 1);
                }

                ds = null;
                objDBCommand = null;

                strSql.Clear();

                strSql.Append("Select Tblcompany.Nfirmnumber, Ccompanyname, Cfinancialyear, Cdpid, Dstartdate, Denddate, Sysdate,plicense,Tblcompany.Plogo ");
                strSql.Append("  From Tblcompany, Tblsetup");
                strSql.Append(" Where Tblcompany.Nfirmnumber = Tblsetup.Nfirmnumber");

                // If the login has no restrictions, the NOT IN clause is left out entirely,
                // because an empty list would not be valid SQL.
                if (!string.IsNullOrWhiteSpace(strExclusiveCompany))
                    strSql.AppendFormat(" And Tblcompany.Nfirmnumber Not In ({0}) ", strExclusiveCompany);

                strSql.Append(" Order By Cdpid  Desc, Cfinancialyear Desc ");

                objDBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSql));
                ds = CurrentDatabase.ExecuteDataSet(objDBCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Every out value is set to a default first, so an early return or an exception still
        /// leaves the caller with false flags, a null branch list and 0 expiry days.
        /// </summary>
        public bool getCheckLogin(out bool vIsViewOnlyBranch, out bool vIsBranchLogin, out string[] vUserBranchList, out string vError, out int vExpiryDays, out bool IsShowSignatureToUser)
        {
            bool vResult = false;
            vIsBranchLogin = false;
            vIsViewOnlyBranch = false;
            vUserBranchList = null;
            IsShowSignatureToUser = false;
            vError = vError = string.Empty;
            vExpiryDays = 0;

            try
            {
                APC_Login APC_Login = new APC_Login();

                string vOError = string.Empty;
                vError = APC_Login.InitializeError;

                // If APC_Login reports an initialisation error, the method stops before touching
                // the database and passes that error back as vError.
                if (!string.IsNullOrWhiteSpace(vError))
                    return false;

                // A null connection is only written to the log. Execution continues, and the login
                // attempt then uses the null connection.
                if (CurrentDatabase == null)
                    SELVOTECException.WriteContent("Dll Log 3 :- Current Database Connection Lost");

                APC_Login.OraConnection = CurrentDatabase;
                APC_Login.FinancialYear = user.FinancialYear;

                // The stored password is decrypted here and passed to APC_Login. Branch, signature
                // and expiry details are read from the same instance only after Login returns.
                vResult = APC_Login.Login(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString, user.FiredFrom, user.FirmNumber, ref vOError);

                vError = vOError;
                IsShowSignatureToUser = APC_Login.IsShowSignatureToUser;
                vIsBranchLogin = APC_Login.IsBranchLogin;
                vUserBranchList = APC_Login.UserBranchList;
                vIsViewOnlyBranch = APC_Login.IsViewOnlyBranch;
                vExpiryDays = APC_Login.AMCRemainingDays;
                return vResult;
            }
            catch (Exception ex)
            {
                // Exceptions are logged with the login name and reported as a failed login. The
                // caller receives no exception.
                SELVOTECException.WriteErrorLog(ex, user.LoginName);
                return false;
            }
        }

        /// <summary>
        /// Returns menu rights for the firm. The second part of the UNION ALL keeps only index
        /// numbers that the first part did not return, so no index number appears twice.
        /// </summary>
        public DataTable GetAllMenu()
        {
            System.Data.DataSet ds = null;

            try
            {
                StringBuilder strSQL = new StringBuilder();
                // DECODE turns any CRESTRICT value other than N, including null, into Y.
                strSQL.Append("Select CCAPTIONPROMPT, DECODE(CRESTRICT, 'N', 'N', 'Y') as CRESTRICT, CCONTROLNAME,NINDEXNUMBER,cquicklaunch, ");
                strSQL.Append("CISIMPORT ,CISEXPORT ,CISADD ,CISEDIT ,CISDELETE ,CISVERIFY ,CISUNVERIFY ,CISOTHER, CISDISABLEMASK ");
                strSQL.Append(string.Format("From TBLMENU Where NFIRMNUMBER =  {0} ", user.FirmNumber));
                // The first part matches operators case-insensitively and ignores surrounding
                // spaces. The second part compares the upper-cased, trimmed operator with the
                // login name exactly as given.
                strSQL.Append("And UPPER(Trim(COPERATOR))=upper(trim(:login1)) ");
                strSQL.Append("Union All ");
                strSQL.Append("Select CCAPTIONPROMPT, DECODE(CRESTRICT, 'N', 'N', 'Y') as DECODE, CCONTROLNAME,NINDEXNUMBER,cquicklaunch, ");
                strSQL.Append("CISIMPORT ,CISEXPORT ,CISADD ,CISEDIT ,CISDELETE ,CISVERIFY ,CISUNVERIFY ,CISOTHER, CISDISABLEMASK ");
                strSQL.Append(string.Format("From TBLMENU Where NFIRMNUMBER = {0} ", user.FirmNumber));
                strSQL.Append("And UPPER(Trim(COPERATOR))=:login2 ");
                strSQL.Append(string.Format("And nindexnumber Not In (Select NINDEXNUMBER  From TBLMENU Where NFIRMNUMBER = {0}", user.FirmNumber));
                strSQL.Append("And UPPER(Trim(COPERATOR))=upper(trim(:login3))) Order By CCONTROLNAME ");

                DbCommand objDBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
                CurrentDatabase.AddInParameter(objDBCommand, "login1", DbType.String, user.LoginName);
                CurrentDatabase.AddInParameter(objDBCommand, "login2", DbType.String, user.LoginName);
                CurrentDatabase.AddInParameter(objDBCommand, "login3", DbType.String, user.LoginName);
                ds = CurrentDatabase.ExecuteDataSet(objDBCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Looks up the firm chosen in the company model, which may differ from the firm already on
        /// the user object.
        /// </summary>
        public DataTable getSelectedCompanyDetails(modCompany oCompany)
        {
            System.Data.DataSet ds = null;

            try
            {
                StringBuilder strSQL = new StringBuilder();
                strSQL.Append("select NFIRMNUMBER,CDPID,CCOMPANYNAME,CADDRESS1,CADDRESS2,CADDRESS3,CSTATE,CCITY,CPIN ");
                strSQL.Append(",CTELEPHONE,CFAX,CEMAIL,CSEBINUMBER,CPANNUMBER,CSTREGNUMBER,DSTREGDATE,PLOGO,CTOLLFREENO,CWEBSITE,CCIN ");
                strSQL.Append(string.Format("from tblcompany where NFIRMNUMBER={0} ", oCompany.NFirmNumber));

                DbCommand objDBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
                ds = CurrentDatabase.ExecuteDataSet(objDBCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        public DataTable getLogo()
        {
            System.Data.DataSet ds = null;
            try
            {
                StringBuilder strSQL = new StringBuilder();
                strSQL.Append(string.Format("select plogo from tblcompany where nfirmnumber={0}", user.FirmNumber));

                DbCommand objDBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
                ds = CurrentDatabase.ExecuteDataSet(objDBCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Opens a separate connection built from the user's connection string and disposes it
        /// straight away. If that connection fails, execution jumps to the catch block before the
        /// query runs.
        /// </summary>
        public DataTable getDefaultDBLocation()
        {
            System.Data.DataSet ds = null;
            try
            {
                using (dynamic vConnection = DBConnection.OraConnection(DBConnection.getConnectionString(user), true))
                    vConnection.Open();

                StringBuilder strSQL = new StringBuilder();
                // Reads the utl_file_dir setting from the Oracle v$parameter view, which returns
                // the server directories open to UTL_FILE.
                strSQL.Append("select VALUE from v$parameter where name='utl_file_dir'");
                DbCommand objDBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
                ds = CurrentDatabase.ExecuteDataSet(objDBCommand);
            }
            catch (Exception ex)
            {
                // The error is both sent to Helper and written to the error log under the login
                // name.
                Helper.SendException(ex);
                SELVOTECException.WriteErrorLog(ex, user.LoginName);
            }
            return ds.Tables[0];
        }

        public DataTable getFTPRecords()
        {
            System.Data.DataSet ds = null;
            try
            {
                StringBuilder strSQL = new StringBuilder();
                strSQL.Append(string.Format("Select Cftppath, Cftpuserid, Cftppwd From Tblparameter Where Nfirmnumber={0}", user.FirmNumber));

                DbCommand objDBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
                ds = CurrentDatabase.ExecuteDataSet(objDBCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Saves one key and value for the login through dpnsdl.sp_userconfig with firm number 0.
        /// The procedure's ORESULT is read but not returned, so the caller learns nothing about the
        /// outcome.
        /// </summary>
        public void UserConfig(modUserConfig UserConfigs)
        {
            try
            {
                StringBuilder sqlQuery = new StringBuilder();

                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_userconfig");

                CurrentDatabase.AddOutParameter(cmd, "oresult", DbType.AnsiString, 1000);
                CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, 0);
                CurrentDatabase.AddInParameter(cmd, "icuserid", DbType.String, user.LoginName);
                CurrentDatabase.AddInParameter(cmd, "ickey", DbType.String, UserConfigs.Key);
                CurrentDatabase.AddInParameter(cmd, "icvalue", DbType.String, UserConfigs.Value);
                
                CurrentDatabase.ExecuteNonQuery(cmd);
                string result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
               
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
        }

        public DataTable getUserConfigDetails()
        {
            System.Data.DataSet ds = null;
            try
            {
                StringBuilder strSQL = new StringBuilder();
                // The user ID is compared with the login name as given, without the upper-casing
                // used in GetAuthenticated.
                strSQL.Append("select UC.NFIRMNUMBER,UC.CUSERID,UC.CKEY,UC.CVALUE from tbluserconfig UC where UC.CUSERID=:loginname ");

                DbCommand objDBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
                CurrentDatabase.AddInParameter(objDBCommand, "loginname", DbType.String, user.LoginName);
                ds = CurrentDatabase.ExecuteDataSet(objDBCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];        
        }

        public DataTable getCompanyParameter()
        {
            System.Data.DataSet ds = null; string strSql = string.Empty;

            try
            {                
                    // Returns every tblparameter column for the user's firm. The firm number is an
                    // integer appended to the SQL text.
                    strSql = "select * from  tblparameter where NFIRMNUMBER = " + user.FirmNumber;              
                
                DbCommand objDBCommand = CurrentDatabase.GetSqlStringCommand(strSql);

                ds = CurrentDatabase.ExecuteDataSet(objDBCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
    }
}
