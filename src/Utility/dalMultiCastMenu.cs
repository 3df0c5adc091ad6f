/*
 * Manages database user accounts and their menu rights for the current firm. getUserDetails,
 * getAllUser and getProfile read Oracle dictionary tables to list accounts whose default
 * tablespace is USR and the profiles that exist. getAllMenu reads a user's Tblmenu rows and fills
 * in any menu index the user lacks with the rows of the DPNSDL operator. InsertUpdateUserDetails
 * sends account settings to Sp_Menuandcreateuser and then, as a separate statement, writes the
 * user's disable-mask flag into Tblmenu. Every query that is limited to a firm uses the firm
 * number of the user passed to the constructor.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.User;
using Model.Utility;
using Model.Helper;
using System.Text;

namespace DataAccessLayer.Utility
{
    public class dalMultiCastMenu : DALBase
    {
        public dalMultiCastMenu(modUsers user)
            : base(user)
        { }

        /// <summary>
        /// To Get User Single Details
        /// </summary>
        /// <returns></returns>
        public DataTable getUserDetails(string userName)
        {
            DataSet ds = null;
            try
            {
                StringBuilder cmdTextBuilder = new StringBuilder();

                // Joins Dba_Users with Sys.User$ on the user name, so the Password column from
                // Sys.User$ comes back next to the account status and profile.
                cmdTextBuilder.Append("SELECT T1.Username AS Username, T2.Password AS Password, T1.Account_Status AS Account_Status,T1.Profile AS Profile ");
                cmdTextBuilder.Append("FROM Dba_Users T1, Sys.User$ T2 ");
                // SYSTEM is excluded and only USR-tablespace accounts qualify; the name is
                // compared exactly, without the Upper/Trim folding that getAllMenu uses.
                cmdTextBuilder.Append("WHERE T1.Username = T2.Name AND T1.Default_Tablespace = 'USR'AND T1.Username != 'SYSTEM' and username=:userName");

                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(cmdTextBuilder));
                CurrentDatabase.AddInParameter(dbCommand, "userName", DbType.String, userName);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// To  for Insert / Update User
        /// </summary>
        /// <param name="modCreateUser"></param>
        /// <returns></returns>
        public string InsertUpdateUserDetails(modMultiCastMenu modCreateUser)
        {
            string result = string.Empty;
            try
            {
                // The action code comes from the caller's model rather than being fixed, so this
                // one procedure handles both insert and update.
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Menuandcreateuser");
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);

                CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.AnsiString, modCreateUser.Action);
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "ICUSERNAME", DbType.AnsiString, modCreateUser.UserName);               
                CurrentDatabase.AddInParameter(cmd, "ICPASSWORD", DbType.AnsiString, modCreateUser.Password);
                CurrentDatabase.AddInParameter(cmd, "ICPROFILE", DbType.AnsiString, modCreateUser.Profile);
                CurrentDatabase.AddInParameter(cmd, "ICLOCKED", DbType.AnsiString, modCreateUser.AccountStatus);
                CurrentDatabase.AddInParameter(cmd, "ICPASSEXPIRE", DbType.AnsiString, modCreateUser.IsPasswordExpired);
                // AdminRole and IsChangePassword are sent as Y or N, while AccountStatus and
                // IsPasswordExpired are passed exactly as the model holds them.
                CurrentDatabase.AddInParameter(cmd, "ICISADMIN", DbType.AnsiString, modCreateUser.AdminRole ? "Y" : "N");
                CurrentDatabase.AddInParameter(cmd, "ICFILENAME", DbType.AnsiString, modCreateUser.FileName);
                CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY", DbType.AnsiString, user.DBFileDirectory);
                CurrentDatabase.AddInParameter(cmd, "ICISPASSCHANGE", DbType.AnsiString, modCreateUser.IsChangePassword ? "Y" : "N");

                // The procedure's reply is stored in result before the Tblmenu update below runs.
                result = Helper.BeginTran(CurrentDatabase, cmd,
                delegate
                {
                    result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
                    return result;
                });

                // The disable-mask update runs after BeginTran returns and outside it. It sets
                // Cisdisablemask to Y or N on every Tblmenu row of this firm whose coperator
                // exactly equals the user name.
                DbCommand updateCommand = CurrentDatabase.GetSqlStringCommand(string.Format("Update Tblmenu Set Cisdisablemask = '{0}' Where nfirmnumber = {1} and coperator = :userName",
                    modCreateUser.IsDisableMask ? "Y" : "N", user.FirmNumber));
                CurrentDatabase.AddInParameter(updateCommand, "userName", DbType.String, modCreateUser.UserName);
                CurrentDatabase.ExecuteNonQuery(updateCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return result.Trim();
        }

        /// <summary>
        /// To Get Profile
        /// </summary>
        /// <returns></returns>
        public DataTable getProfile()
        {
            DataSet ds = null;
            try
            {
                StringBuilder cmdTextBuilder = new StringBuilder();

                // Lists profile names from Oracle's internal table sys.Profname$, with no firm
                // filter.
                cmdTextBuilder.Append(" select name from sys.Profname$ ");              

                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(cmdTextBuilder));
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// To Get All User
        /// </summary>
        /// <returns></returns>
        public DataTable getAllUser()
        {
            DataSet ds = null;
            try
            {
                StringBuilder cmdTextBuilder = new StringBuilder();

                // Returns only usernames whose default tablespace is USR, with no firm filter and
                // no SYSTEM exclusion.
                cmdTextBuilder.Append(" select username FROM dba_users where default_tablespace='USR' ");

                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(cmdTextBuilder));
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// To Get Menu Details By User
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="IsForProfile"></param>
        /// <returns></returns>
        public DataTable getAllMenu(string userName, bool IsForProfile=false)
        {
            DataSet ds = null;
            try
            {
                StringBuilder cmdTextBuilder = new StringBuilder();


                // Decode maps a Crestrict of N to N and any other value, null included, to Y, and
                // the result is returned as Authorized.
                cmdTextBuilder.Append("    Select Ccaptionprompt, ");
                cmdTextBuilder.Append("    Decode(Crestrict, 'N', 'N', 'Y') as Authorized, ");
                cmdTextBuilder.Append("    Ccontrolname, ");
                cmdTextBuilder.Append("    Nindexnumber, ");
                cmdTextBuilder.Append("    cisimport, ");
                cmdTextBuilder.Append("    cisadd, ");
                cmdTextBuilder.Append("    cisexport, ");
                cmdTextBuilder.Append("    cisedit, ");
                cmdTextBuilder.Append("    cisdelete, ");
                cmdTextBuilder.Append("    cisverify, ");
                cmdTextBuilder.Append("    cisunverify, ");
                cmdTextBuilder.Append("    cisother, Cisdisablemask ");
                cmdTextBuilder.Append("      From Tblmenu ");
                cmdTextBuilder.AppendFormat("  Where Nfirmnumber = {0} ", user.FirmNumber);
                // User rows match regardless of letter case and of spaces around the name on
                // either side.
                cmdTextBuilder.Append("            And Upper(Trim(Coperator)) = Upper(Trim(:userName)) ");

                // With IsForProfile false, the union adds DPNSDL's rows for each Nindexnumber the
                // user has no row for, always with Cisdisablemask as N. For example, a user with
                // indexes 1 and 2 and DPNSDL with 1, 2 and 3 yields the user's 1 and 2 plus
                // DPNSDL's 3.
                if (!IsForProfile)
                {
                    cmdTextBuilder.Append("    Union All ");
                    cmdTextBuilder.Append("    Select Ccaptionprompt, ");
                    cmdTextBuilder.Append("    Decode(Crestrict, 'N', 'N', 'Y') as Authorized, ");
                    cmdTextBuilder.Append("    Ccontrolname, ");
                    cmdTextBuilder.Append("    Nindexnumber, ");
                    cmdTextBuilder.Append("    cisimport, ");
                    cmdTextBuilder.Append("    cisadd, ");
                    cmdTextBuilder.Append("    cisexport, ");
                    cmdTextBuilder.Append("    cisedit, ");
                    cmdTextBuilder.Append("    cisdelete, ");
                    cmdTextBuilder.Append("    cisverify, ");
                    cmdTextBuilder.Append("    cisunverify, ");
                    cmdTextBuilder.Append("    cisother, 'N' As Cisdisablemask ");
                    cmdTextBuilder.Append("      From Tblmenu ");
                    cmdTextBuilder.AppendFormat("  Where Nfirmnumber = {0} ", user.FirmNumber);
                    cmdTextBuilder.Append("       And Upper(Trim(Coperator)) = 'DPNSDL' ");
                    cmdTextBuilder.Append("       And Nindexnumber Not In ");
                    cmdTextBuilder.Append("     (Select Nindexnumber ");
                    cmdTextBuilder.Append("        From Tblmenu ");
                    cmdTextBuilder.AppendFormat("  Where Nfirmnumber = {0} ", user.FirmNumber);
                    // The subquery uses its own bind name, :subUserName, which is given the same
                    // value as :userName.
                    cmdTextBuilder.Append("            And Upper(Trim(Coperator)) = Upper(Trim(:subUserName))) ");

                }

               
                // Sorts by the third column, Ccontrolname, across both halves of the union.
                cmdTextBuilder.Append("    Order By 3 ");

                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(cmdTextBuilder));
                CurrentDatabase.AddInParameter(dbCommand, "userName", DbType.String, userName);
                // subUserName is bound only when the union text was added, which keeps the
                // parameter list in step with the SQL.
                if (!IsForProfile)
                    CurrentDatabase.AddInParameter(dbCommand, "subUserName", DbType.String, userName);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
    }
}
