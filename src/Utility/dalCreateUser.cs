/*
 * Reads users, roles, profiles and menu rights from the Oracle data dictionary and application
 * tables, and writes users and menu rights through two stored procedures. Each reader builds its
 * SQL text, binds any user name as a named parameter, runs it through CurrentDatabase from DALBase
 * and returns the first table of the resulting DataSet. Wherever a firm number or file directory
 * is needed, it comes from the user object given to the constructor, not from the caller. The two
 * writers load a stored procedure's inputs, hand the command to Helper.BeginTran and return the
 * trimmed text of its ORESULT output.
 */
using System;
using System.Linq;
using System.Text;
using Model.Utility;
using Model.User;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;


namespace DataAccessLayer.Utility
{
    /// <summary>
    /// Bound through the base class to one signed-in user, whose FirmNumber and DBFileDirectory
    /// feed the menu query and both stored procedures.
    /// </summary>
    public class dalCreateUser : DALBase
    {

        public dalCreateUser(Model.User.modUsers user)
            : base(user)
        {
        }


        /// <summary>
        /// Returns every row of dpnsdl.vwRoles, with the columns aliased to RoleName, RoleAll,
        /// RoleAdd, RoleEdit and RoleDelete so callers read them by those names.
        /// </summary>
        public DataTable getAllRoles()
        {

            DataSet ds = null;
            try
            {
                StringBuilder sqlCommand = new StringBuilder();

                sqlCommand.Append("select role_Name as RoleName,al as RoleAll,role_add as RoleAdd,role_edit as RoleEdit,role_delete as RoleDelete from dpnsdl.vwRoles ");


                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlCommand));

                ds = CurrentDatabase.ExecuteDataSet(dbCommand);

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }


        /// <summary>
        /// Lists the roles granted to one database account, keeping only roles whose name contains
        /// CYLEDOR plus the DBA role, ordered by role name.
        /// </summary>
        public DataTable getAssignRole(string userName)
        {
            DataSet ds = null;
            try
            {
                StringBuilder sqlCommand = new StringBuilder();

                sqlCommand.Append("SELECT grantee, granted_role as RoleName,admin_option as AdminOption,default_role as DefaultRole  FROM DBA_role_privs where (granted_role like '%CYLEDOR%' OR granted_role = 'DBA' ) and grantee=:userName order by granted_role ");
     

                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlCommand));
                // The name is bound as a parameter, not pasted into the text, and the comparison
                // with grantee is an exact string match.
                CurrentDatabase.AddInParameter(dbCommand, "userName", DbType.AnsiString, userName);

                ds = CurrentDatabase.ExecuteDataSet(dbCommand);

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];

        }

        /// <summary>
        /// Returns the account row for one user, but only if the name exists in both Dba_Users and
        /// Sys.User$, its default tablespace is USR and it is not SYSTEM.
        /// </summary>
        public DataTable getUserDetails(string userName)
        {
            DataSet ds = null;
            try
            {
                StringBuilder sqlCommand = new StringBuilder();

                // Password is selected as a literal NULL, so the column exists in the result but
                // never carries a value from the database.
                sqlCommand.Append("SELECT T1.Username AS Username, NULL AS Password, T1.Account_Status AS Account_Status,T1.Profile AS Profile ");
                sqlCommand.Append("FROM Dba_Users T1, Sys.User$ T2 ");
                sqlCommand.Append("WHERE T1.Username = T2.Name AND T1.Default_Tablespace = 'USR'" + "AND T1.Username != 'SYSTEM' and username=:userName");


                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlCommand));
                CurrentDatabase.AddInParameter(dbCommand, "userName", DbType.AnsiString, userName);

                ds = CurrentDatabase.ExecuteDataSet(dbCommand);

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];

        }


        /// <summary>
        /// Returns the name of every profile stored in sys.Profname$, with no filter.
        /// </summary>
        public DataTable getProfile()
        {
            DataSet ds = null;
            try
            {
                StringBuilder sqlCommand = new StringBuilder();

                sqlCommand.Append(" select name from sys.Profname$ ");


                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlCommand));

                ds = CurrentDatabase.ExecuteDataSet(dbCommand);

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns the user names of all accounts whose default tablespace is USR.
        /// </summary>
        public DataTable getAllUser()
        {
            DataSet ds = null;
            try
            {
                StringBuilder sqlCommand = new StringBuilder();

                sqlCommand.Append(" select username FROM dba_users where default_tablespace='USR' ");


                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlCommand));

                ds = CurrentDatabase.ExecuteDataSet(dbCommand);

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];

        }

        /// <summary>
        /// Builds a user's menu list; with IsForProfile false, rows stored for the user are topped
        /// up from the DPNSDL operator's rows. Example: the user has index 5, DPNSDL has 5 and 7,
        /// so the result holds the user's 5 and DPNSDL's 7.
        /// </summary>
        public DataTable getAllMenu(string userName, bool IsForProfile = false)
        {
            DataSet ds = null;
            try
            {
                StringBuilder sqlCommand = new StringBuilder();

                // Decode turns a Crestrict of 'N' into 'N' and any other value, NULL included,
                // into 'Y' in the Authorized column.
                sqlCommand.Append(" Select Ccaptionprompt, Decode(Crestrict, 'N', 'N', 'Y') as Authorized, Ccontrolname, Nindexnumber");
                sqlCommand.Append("   From Tblmenu ");
                // The firm number is formatted straight into the text, while the user name stays a
                // bound parameter; both filters trim and upper-case Coperator so spacing and case
                // don't matter.
                sqlCommand.AppendFormat("  Where Nfirmnumber = {0} ", user.FirmNumber);
                sqlCommand.Append("    And Upper(Trim(Coperator)) = Upper(Trim(:userName)) ");

                // The union branch is added only for menus, not for profiles, so with IsForProfile
                // true just the user's own rows come back.
                if (!IsForProfile)
                {

                    sqlCommand.Append(" Union All ");
                    sqlCommand.Append(" Select Ccaptionprompt, ");
                    sqlCommand.Append("        Decode(Crestrict, 'N', 'N', 'Y') as Authorized, Ccontrolname, Nindexnumber");
                    sqlCommand.Append("   From Tblmenu ");
                    sqlCommand.AppendFormat("  Where Nfirmnumber = {0} ", user.FirmNumber);
                    sqlCommand.Append("    And Upper(Trim(Coperator)) = 'DPNSDL' ");
                    // The Not In subquery drops DPNSDL rows whose Nindexnumber the user already
                    // has, so a user's own setting wins over the default.
                    sqlCommand.Append("    And Nindexnumber Not In ");
                    sqlCommand.Append("        (Select Nindexnumber ");
                    sqlCommand.Append("           From Tblmenu ");
                    sqlCommand.AppendFormat("          Where Nfirmnumber = {0} ", user.FirmNumber);
                    sqlCommand.Append("            And Upper(Trim(Coperator)) = Upper(Trim(:menuUserName))) ");
                }

                // Ordering by position 3 sorts the whole union on Ccontrolname.
                sqlCommand.Append("  Order By 3 ");

                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlCommand));
                CurrentDatabase.AddInParameter(dbCommand, "userName", DbType.AnsiString, userName);
                // The second placeholder gets its own parameter with the same value, and only when
                // the union branch added that placeholder, so the bound parameters always match
                // the SQL text.
                if (!IsForProfile)
                    CurrentDatabase.AddInParameter(dbCommand, "menuUserName", DbType.AnsiString, userName);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }  

        
       #region Create User

       /// <summary>
       /// Creates or updates a database user through dpnsdl.Sp_Createuser; Action selects the
       /// operation inside the procedure and the procedure's message comes back trimmed.
       /// </summary>
       public string InsertUpdateUser(Model.Utility.modCreateUser modCreateUser)
       {
           string Result = string.Empty;
           try
           {
               DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Createuser");

               // The output parameter is sized to 5000 characters so the procedure's message text
               // fits.
               CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);


               CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.AnsiString, modCreateUser.Action);

               CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
               CurrentDatabase.AddInParameter(cmd, "ICUSERNAME", DbType.AnsiString, modCreateUser.UserName);
               CurrentDatabase.AddInParameter(cmd, "ICPASSWORD", DbType.AnsiString, modCreateUser.Password);
               CurrentDatabase.AddInParameter(cmd, "ICPROFILE", DbType.AnsiString, modCreateUser.Profile);
               CurrentDatabase.AddInParameter(cmd, "ICLOCKED", DbType.AnsiString, modCreateUser.AccountStatus);
               CurrentDatabase.AddInParameter(cmd, "ICPASSEXPIRE", DbType.AnsiString, modCreateUser.IsPasswordExpired);
               // Booleans become the single letters "Y" or "N"; AccountStatus and
               // IsPasswordExpired are passed through as they are.
               CurrentDatabase.AddInParameter(cmd, "ICISADMIN", DbType.AnsiString, modCreateUser.AdminRole ? "Y" : "N");
               CurrentDatabase.AddInParameter(cmd, "ICFILENAME", DbType.AnsiString, modCreateUser.FileName);
               CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY", DbType.AnsiString, user.DBFileDirectory);
               CurrentDatabase.AddInParameter(cmd, "ICISPASSCHANGE", DbType.AnsiString, modCreateUser.IsChangePassword ? "Y" : "N");
               // The callback reads ORESULT, and whatever BeginTran returns becomes Result. If
               // anything throws first, Result keeps its empty start value unless the callback has
               // already set it.
               Result = Helper.BeginTran(CurrentDatabase, cmd, () =>
               {
                   Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
                   return Result;
               });


           }
           catch (Exception ex)
           {
               Helper.SendException(ex);
           }

           return Result.Trim();
       }

       #endregion


       #region InsertUpdate Menu

       /// <summary>
       /// Saves menu rights for one operator through dpnsdl.Sp_Menuandcreateuser, passing the firm
       /// number and the user's DBFileDirectory alongside the operator and file name, and returns
       /// the trimmed ORESULT text.
       /// </summary>
       public string InsertUpdateMenu(Model.User.modMenu modMenu)
       {
           string Result = string.Empty;
           try
           {
               DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Menuandcreateuser");

               CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);


               CurrentDatabase.AddInParameter(cmd, "ICUACT", DbType.AnsiString, modMenu.Action);

               CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
               CurrentDatabase.AddInParameter(cmd, "ICOPERATOR", DbType.AnsiString, modMenu.Operator);
               CurrentDatabase.AddInParameter(cmd, "ICFILENAME", DbType.AnsiString, modMenu.FileName);
               CurrentDatabase.AddInParameter(cmd, "ICFILEDIR", DbType.AnsiString, user.DBFileDirectory);
               // Same pattern as InsertUpdateUser: the callback reads ORESULT, and an exception
               // leaves Result empty unless the callback already set it.
               Result = Helper.BeginTran(CurrentDatabase, cmd, () =>
               {
                   Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
                   return Result;
               });


           }
           catch (Exception ex)
           {
               Helper.SendException(ex);
           }

           return Result.Trim();
       }

       #endregion


    }
}
