/*
 * Wraps SQL Server stored procedure calls behind one method per operation, covering pages, roles,
 * rights, users, logins, logs, passwords, licenses, menu subscriptions and backups. Each method
 * fixes a procedure name in database..procedure form, fills a dictionary that maps parameter names
 * to values, and hands both to the single SqlHelper held by the instance. Most reads return either
 * the whole DataSet or just its first table, and most writes return the integer given by the
 * helper's ExecuteStoredProcedure. A few methods also pass a list of parameter names and read
 * those entries back from the same dictionary after the call. The only state shared between calls
 * is that helper, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DataAccessLayer
{
    public class DataAccess
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so every call made through one
        /// DataAccess instance goes through this same helper.
        /// </summary>
        SqlHelper objSqlHelper;
        public DataAccess()
        {
            objSqlHelper = new SqlHelper();
        }

        #region Page_Security
        // Admintool
        public DataTable GetPageSecurity_ByRoleId(string RoleID, int right_type)
        {
            
            // The database..name form runs the procedure in the named database under its default
            // schema, whatever the connection's current database is; almost every method below
            // uses this form.
            string spInputParamsName = "AdminTool..SP_Web_GetPageSecurity_ByRoleId";

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters .Add("@RoleId ", RoleID);
            parameters .Add("@Right_Type", right_type);
           
              
            

            // Only the first result set is returned and any later ones are dropped; Tables[0]
            // throws IndexOutOfRangeException if the returned DataSet holds no table. Every method
            // ending in .Tables[0] behaves the same way.
            return objSqlHelper.GetMultipleResultSets(spInputParamsName, parameters).Tables[0];
            

        }
        #endregion

        #region user validation
        // admin tool
        public DataTable ValidateUser(string UserName, string OrgCode)
        {
            
            string spInputParamsName = "AdminTool..SP_Web_ValidateUser";
            
            
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // Unlike ValidateLogin and ValidateOrganisation, this sends no password, only the user
            // name and the organisation code.
            parameters.Add("@UserName", UserName);
            parameters.Add("@OrgCode", OrgCode);

           
            return objSqlHelper.GetMultipleResultSets(spInputParamsName, parameters).Tables[0];
          

        }
        #endregion


        #region PCUsers
        // admin tool
        public int SavePCUser(string strUserName, string strPassword, string strEmail, int intType)
        {
           
            string spInputParamsName = "AdminTool..SP_Web_PCUser_CreateUSer";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@UserName", strUserName);
            parameters.Add("@Password", strPassword);
            parameters.Add("@Email", strEmail);
            parameters.Add("@Type",intType);
            
            // The helper's integer is returned unchanged; no names are listed for read-back, so
            // the dictionary passed by ref is not inspected afterwards.
            return objSqlHelper.ExecuteStoredProcedure(spInputParamsName, ref parameters);
          

        }
        #endregion

        #region user role management

        //admin tool
        public DataTable GetModules()
        {
            string spInputParamsName = "AdminTool..SP_Web_GetModules";
           
            // A procedure without arguments still gets an empty dictionary here, whereas
            // GetALLPassword passes null instead.
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            return objSqlHelper.GetMultipleResultSets(spInputParamsName, parameters).Tables[0];

        }
        //Admin tool
        
        public DataTable GetAllRightTypes()
        {
            string spInputParamsName = "AdminTool..SP_Web_GetAllRightTypes"; 

            Dictionary<string, object> parameters = new Dictionary<string, object>();


            return objSqlHelper.GetMultipleResultSets(spInputParamsName, parameters).Tables[0];
                 

        }
        //Admin tool
        
        public DataSet GetRightItems(int typeId, int GUID)
        {
            string spInputParamsName = "AdminTool..SP_Web_GetRightItems";
 
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@TypeID", typeId);
            parameters.Add("@GUID", GUID);

            // The whole DataSet is returned rather than Tables[0], so callers can reach every
            // result set the procedure produces for this type and GUID.
            return objSqlHelper.GetMultipleResultSets(spInputParamsName, parameters);
           
        }
        //Admin tool
        
        public int UserRightsInsertUpdate(int UserRight_Id, string RoleName, int RightType,
            int RefId, int RightId, int Right, string Remark)
        {
            string spInputParamsName = "AdminTool..sp_Web_UserRights_InsertUpdate";
             

            // Identical to UserRightsInsertUpdate_ByRoleID except that the role is identified by
            // its name and a different procedure is called. The same seven values are sent either
            // way, and UserRight_Id travels with them.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@UserRight_Id", UserRight_Id);
            parameters.Add("@RoleName", RoleName);
            parameters.Add("@RightType", RightType);
            parameters.Add("@RefId", RefId);
            parameters.Add("@RightId", RightId);
            parameters.Add("@Right", Right);
            parameters.Add("@Remark", Remark);

            return objSqlHelper.ExecuteStoredProcedure(spInputParamsName, ref parameters);

        }
        //Admin tool
        
        public int UserRightsInsertUpdate_ByRoleID(int UserRight_Id, string RoleId, int RightType,
            int RefId, int RightId, int Right, string Remark)
        {
            string spInputParamsName = "AdminTool..sp_Web_UserRights_InsertUpdate_ByRoleId";
           
            // Same parameter set as UserRightsInsertUpdate, but the role goes in as @RoleId from a
            // string rather than as @RoleName.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@UserRight_Id", UserRight_Id);
            parameters.Add("@RoleId", RoleId);
            parameters.Add("@RightType", RightType);
            parameters.Add("@RefId", RefId);
            parameters.Add("@RightId", RightId);
            parameters.Add("@Right", Right);
            parameters.Add("@Remark", Remark);

            return objSqlHelper.ExecuteStoredProcedure(spInputParamsName, ref parameters);
           
        }

        


        //Admin tool
        
        public DataTable GetUserRights(string RoleName, int RightType, int RefId)
        {
            string spInputParamsName = "AdminTool..SP_Web_GetUser_Rights";
             
            // Looks rights up by role name; GetUserRightsByRoleID is the same query keyed by role
            // id against its own procedure.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@RoleName", RoleName);
            parameters.Add("@RightType", RightType);
            parameters.Add("@RefId", RefId);

            return objSqlHelper.GetMultipleResultSets(spInputParamsName, parameters).Tables[0];

        }
        //Admin tool
        
        public DataTable GetUserRightsByRoleID(string RoleID, int RightType, int RefId)
        {
            string spInputParamsName = "AdminTool..SP_Web_GetUser_RightsByRoleID";
            
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@RoleId", RoleID);
            parameters.Add("@RightType", RightType);
            parameters.Add("@RefId", RefId);

            return objSqlHelper.GetMultipleResultSets(spInputParamsName, parameters).Tables[0];

        }

        //Admin tool
        
        public Guid GetRoleIdForUser(string RoleName)
        {
            string spInputParamsName = "AdminTool..SP_Web_GetRoleIdForUser";
                 
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@RoleName", RoleName);
            // Reads the RoleId column of the first row and unboxes it as a Guid. If no role
            // matches, Rows[0] throws IndexOutOfRangeException. A DBNull value, or a column of any
            // type other than uniqueidentifier, throws InvalidCastException.
            return (Guid)objSqlHelper.GetMultipleResultSets(spInputParamsName, parameters).Tables[0].Rows[0]["RoleId"];

        }


        
        /// <summary>
        /// Paging happens in memory: the procedure returns every role for the given value, and
        /// FilterDataPageWise then cuts the requested page out of that table. Page index and size
        /// never reach the database, so each call still loads the full list.
        /// </summary>
        public DataSet GetAllRoles(int intCurrentPageIndex,int intPageSize, int Guid)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@GUID", Guid);
            string spInputParamsName = "AdminTool..SP_Web_GetAllRoles";
           

            DataTable dtTemp = new DataTable();
            dtTemp =objSqlHelper.GetMultipleResultSets(spInputParamsName, parameters).Tables[0];


            return objSqlHelper.FilterDataPageWise(dtTemp, intCurrentPageIndex, intPageSize);
            
        }

        
        public int UpdateRole(string RoleName, string RoleId)
        {
            string spInputParamsName = "AdminTool..SP_Web_UpdateRole";
             

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@RoleName", RoleName);
            parameters.Add("@RoleId", RoleId);
            // Role name and id are both strings here; the id is sent as text, not as a Guid.
            return objSqlHelper.ExecuteStoredProcedure(spInputParamsName, ref parameters);
          
        }

        public DataTable CheckRoleIsUsed(string RoleId)
        {
            string spInputParamsName = "AdminTool..SP_Web_CheckRoleIsUsed";
              
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@RoleId", RoleId);
            // The table is returned as is, and the caller decides from its rows whether the role
            // is in use.
            return objSqlHelper.GetMultipleResultSets(spInputParamsName, parameters).Tables[0];
          
        }
        
        public DataTable CheckRightsIsDefine(string RoleName)
        {
            string spInputParamsName = "AdminTool..Sp_web_CheckRightsIsDefine";

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@RoleName", RoleName);
            return objSqlHelper.GetMultipleResultSets(spInputParamsName, parameters).Tables[0];

        }

        
        public int UserRightsCopy(string RoleNameFrom, string RoleNameTo)
        {
            // Argument order gives the direction: rights go from RoleNameFrom to RoleNameTo, so
            // swapping the two arguments copies the other way.
            string spInputParamsName = "AdminTool..Sp_web_UserRights_Copy";
           

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@RoleNameFrom", RoleNameFrom);
            parameters.Add("@RoleNameTo", RoleNameTo);
            return objSqlHelper.ExecuteStoredProcedure(spInputParamsName, ref parameters);
           
 }
        #endregion



        #region view user
        // Admin tool
        public int LockUser(string UserID)
        {

            // Locking goes through the ExpireUser procedure, and only the user id is sent.
            string spInputParamsName = "AdminTool..SP_Web_ExpireUser";
              

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@UserID", UserID);

            return objSqlHelper.ExecuteStoredProcedure(spInputParamsName, ref parameters);
          
        }
        
        public DataTable IsUnapprovedUser(string UserName)
        {
            string spInputParamsName = "AdminTool..SP_Web_UserIsUnApproved";


            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@UserName", UserName);

            return objSqlHelper.GetMultipleResultSets(spInputParamsName, parameters).Tables[0];

        }
               

        
        public int ResetPassword(string UserName)
        {
            // Keyed by user name with no new password supplied, unlike ResetPwd, which takes a
            // user id and the password to set.
            string spInputParamsName = "AdminTool..SP_Web_ResetPassword";


                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("@UserName", UserName);
                return objSqlHelper.ExecuteStoredProcedure(spInputParamsName, ref parameters);
               
        }
        #endregion

        #region login
        // Admin tool
        public DataTable ValidateOrganisation(string UserName, string Password, string OrgCode)
        {
            
            string spInputParamsName = "AdminTool..SP_Web_ValidateOrganisation";

            
           
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@UserName", UserName);
            parameters.Add("@Password", Password);
            parameters.Add("@OrgCode", OrgCode);
           

            return objSqlHelper.GetMultipleResultSets(spInputParamsName, parameters).Tables[0];
          
        }


        //Admin tool
        public DataTable ValidateLogin(string UserName, string Password, string OrgCode)
        {
            string spInputParamsName = "AdminTool..SP_Web_ValidateLogin";

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@UserName", UserName);
            parameters.Add("@Password", Password);
            parameters.Add("@OrgCode", OrgCode);


            return objSqlHelper.GetMultipleResultSets(spInputParamsName, parameters).Tables[0];

        }
        #endregion

        #region CreateRole
        
        /// <summary>
        /// Nothing is checked here before the insert; RoleExists is the separate lookup for the
        /// same name and GUID pair.
        /// </summary>
        public int InsertRole(string RoleName,int GUID)
        {

            string spInputParamsName = "AdminTool..SP_Web_InsertRole";
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            parameters.Add("@RoleName", RoleName);
            parameters.Add("@GUID", GUID);
      
           
            return objSqlHelper.ExecuteStoredProcedure (spInputParamsName, ref parameters);
         
        }
        #endregion

        #region UserID Management

        // admintool
        public bool RoleExists(string RoleName, int GUID)
        {
         
            string spInputParamsName = "AdminTool..SP_Web_RoleExists";

            Dictionary<string, object> parameters = new Dictionary<string, object>();

            // Names listed here mark the dictionary entries whose values are read back after the
            // call through the ref dictionary.
            System.Collections.Generic.List<String> keys = new System.Collections.Generic.List<string>();
           
            parameters.Add("@RoleName", RoleName);
            parameters.Add("@GUID", GUID);
            // @Exist is seeded with false so the entry is present before the call. If the helper
            // leaves the seed unchanged, the method reports false.
            parameters.Add("@Exist", false);
            keys.Add("@Exist");
            objSqlHelper.ExecuteStoredProcedure(spInputParamsName, ref parameters, keys);


            // Convert.ToBoolean turns a bool or a numeric bit into the result, so 1 becomes true
            // and 0 becomes false. A DBNull value would throw InvalidCastException.
            return Convert.ToBoolean(parameters["@Exist"]);

        }

        

        //Admin tool 
        public string CreateUser(string ApplicationName, string UserName, string Password, string Email, bool IsApproved, int GU_ID, string licensekey)
        {

            string spInputParamsName = "AdminTool..Sp_Web_Membership_CreateUser";

            Dictionary<string, object> parameters = new Dictionary<string, object>();

            System.Collections.Generic.List<String> keys = new System.Collections.Generic.List<string>();

            parameters.Add("@ApplicationName", ApplicationName);
            parameters.Add("@UserName", UserName);
            parameters.Add("@Password", Password);
            parameters.Add("@PasswordSalt", "copyrightbuild");
            parameters.Add("@Email", Email);
            parameters.Add("@PasswordQuestion", "");
            parameters.Add("@PasswordAnswer", "");
            parameters.Add("@IsApproved", IsApproved);
            // Both date parameters receive today's local date with the time set to midnight; a
            // call made at 15:30 still sends 00:00 of that day.
            parameters.Add("@CurrentTimeUtc", DateTime.Now.Date);
            parameters.Add("@CreateDate", DateTime.Now.Date);
            parameters.Add("@GUID", GU_ID);
            parameters.Add("@LicenseKey", licensekey);
            // @Result and @UserId are seeded so their entries exist; both are listed in keys below
            // so their values can be read back after the call.
            parameters.Add("@Result", 1);
            parameters.Add("@UserId", new Guid());

            keys.Add("@UserId");
            keys.Add("@Result");

                
            objSqlHelper.ExecuteStoredProcedure(spInputParamsName, ref parameters, keys);
            


            // The two read-back values are joined as UserId#Result, so a caller has to split on
            // '#' to recover them. If the values stay as seeded, the string ends in "#1".
            return parameters["@UserId"].ToString() + "#" + parameters["@Result"].ToString();

        }
        
        
        /// <summary>
        /// Takes both ids as Guid values, whereas UpdateRole and UpdateUser take role ids as
        /// strings.
        /// </summary>
        public int AddUserToRoles(Guid RoleID, Guid UserID)
        {
            string spInputParamsName = "AdminTool..Sp_Web_AddUserToRoles";
           
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@UserID", UserID);
            parameters.Add("@RoleID", RoleID);
            
            return objSqlHelper.ExecuteStoredProcedure(spInputParamsName, ref parameters);
        }
        
        public DataTable GetAllUsers(int GUID)
        {
            string spInputParamsName = "AdminTool..Sp_Web_GetAllUsers";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@GUID", GUID);

            return objSqlHelper.GetMultipleResultSets(spInputParamsName, parameters).Tables[0];
          
        }

        //Admin tool
        
        public string UpdateUser(string RoleID, string UserID, string LicenseKey, string email)
        {
          
            string spInputParamsName = "AdminTool..SP_Web_UpdateUser";
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            parameters.Add("@UserID", UserID);
            parameters.Add("@LicenseKey", LicenseKey);
            parameters.Add("@Email ", email);
            parameters.Add("@Role", RoleID);

            // Unlike the other writes, this returns a string built by GetSingleTableResultSet from
            // the same ref dictionary, rather than an int.
            return objSqlHelper.GetSingleTableResultSet(spInputParamsName, ref parameters);

            
        }
        

        //Admin tool
        
        public DataTable CheckDuplicateKey(string LicenseKey, string Guid)
        {
            string spInputParamsName = "AdminTool..SP_Web_CheckDuplicateKeys";
            
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            parameters.Add("@LicenseKey", LicenseKey);
            parameters.Add("@GUID ", Guid);

            // Returns the rows as found; treating any row as a duplicate is left to the caller.
            return objSqlHelper.GetMultipleResultSets(spInputParamsName, parameters).Tables[0];
                    

        }
        #endregion

        #region user logs
        // Admin tool
        public DataSet getUserlogsdatewise(string Userid, string guid, DateTime fromdate, DateTime todate)
        {
            // Dates are passed exactly as given, including the time of day. No range check is made
            // here, so a from date later than the to date reaches the procedure unchanged.
            string spInputParamsName = "AdminTool..SP_Web_GetUserlogs";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@UserID", Userid);
            parameters.Add("@GUID ", guid);
            parameters.Add("@fromdate1", fromdate);
            parameters.Add("@todate1", todate);

            return objSqlHelper.GetMultipleResultSets(spInputParamsName, parameters);
        }


        //Admin tool
        public DataSet getUserNames( string guid)
        {
            string spInputParamsName = "AdminTool..SP_Web_GetUserNames";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@GUID ", guid);

            // The whole DataSet is returned for the given value, which arrives as a string here
            // while other methods pass an int.
            return objSqlHelper.GetMultipleResultSets(spInputParamsName, parameters);

        }

        #endregion

        #region PasswordManagement
        // Admintool
        public int ResetPwd(string UserId, string Password)
        {
            string spInputParamsName = "AdminTool..SP_Web_ResetPwd";

            Dictionary<string, object> parameters = new Dictionary<string, object>();

            parameters.Add("@UserId", UserId);
            parameters.Add("@Password", Password);
            // Identifies the user by id and supplies the new password, while ResetPassword works
            // from the user name alone.
            return objSqlHelper.ExecuteStoredProcedure(spInputParamsName, ref parameters);

        }


        //Admintool
        public DataTable GetALLPassword()
        {
            string spInputParamsName = "AdminTool..SP_Web_GetPwd";
         

            // Passes null instead of a dictionary, so the helper receives no parameter collection
            // at all for this call.
            return objSqlHelper.GetMultipleResultSets(spInputParamsName, null).Tables[0];

        }
        #endregion

        #region License

        public string LicenseActivationInsert(string Lic_Key, string Activation_Details)
        {
         
            // License procedures run in the H2KAdmin database rather than AdminTool.
            string spInputParamsName = "H2KAdmin..SP_Web_License_ActivationInsert";
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            parameters.Add("@LIC_Key", Lic_Key);
            parameters.Add("@Activation_Details", Activation_Details);

            // The helper's return value is discarded and the method returns a constant string, so
            // callers cannot learn the outcome from it; License_Activation_InsertUpdate returns
            // the helper's int instead.
            objSqlHelper.ExecuteStoredProcedure(spInputParamsName, ref parameters);
                
               

            return "";
           


        }



        public DataTable GetLicense_ActivationDetails(string Lic_Key)
        {
            string spInputParamsName = "H2KAdmin..SP_Web_GetLicense_ActivationDetails";
           

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // The key is sent as @License_Key, while LicenseActivationInsert names the same value
            // @LIC_Key for its procedure.
            parameters.Add("@License_Key", Lic_Key);


            return objSqlHelper.GetMultipleResultSets(spInputParamsName, parameters).Tables[0];
            
        }



        #endregion

        #region logon session

        // Admin tool
        public int CheckLoggedInUser(string UserId, int LogID, string UserName, string Password, string OrgCode, string IpAddress, string MachineName, string Browser)
        {

            string spInputParamsName = "AdminTool..SP_Web_CheckLoggedInUser";

            Dictionary<string, object> parameters = new Dictionary<string, object>();
         

            // ToString on a string returns the same value; a null UserId throws
            // NullReferenceException here, before the procedure is called.
            parameters.Add("@UserID", UserId.ToString());
            parameters.Add("@LogID", LogID);
            parameters.Add("@IPAddress", IpAddress);
            parameters.Add("@MachineName", MachineName);
            parameters.Add("@Browser", Browser);
            parameters.Add("@UserName", UserName);
            parameters.Add("@Password", Password);
            parameters.Add("@OrgCode", OrgCode);

             // The helper's integer is returned directly; nothing is read back from the
             // dictionary.
             return objSqlHelper.ExecuteStoredProcedure(spInputParamsName, ref parameters);
          

        }
        #endregion
        #region logon

        public int ChangeLoginStatus(string UserId, bool LoginStatus)
        {
          
            string spInputParamsName = "AdminTool..SP_Web_UpdateLoginStatus";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            System.Collections.Generic.List<String> keys = new System.Collections.Generic.List<string>();

           

            parameters.Add("@UserID", UserId);
            parameters.Add("@LoginStatus", LoginStatus);
            // @Retval is seeded with -1 and listed in keys so its value is written back into the
            // dictionary, but the method returns the helper's own result and never reads @Retval.
            parameters.Add("@Retval", -1);
            keys.Add("@Retval");

            return objSqlHelper.ExecuteStoredProcedure(spInputParamsName, ref parameters, keys);
                         

        }



        public int SubscribedMenuInsert(int ModuleID, string key, int MenuLevel, string Menustring)
        {
         
            string spInputParamsName = "admintool..SP_Web_MenuSubcriptionInsert";
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            parameters.Add("@ModuleID", ModuleID);
            // The license key goes to the procedure as @LicenseKey, while the menu text arrives as
            // Menustring and is sent as @Menu.
            parameters.Add("@LicenseKey", key);
            parameters.Add("@MenuLevel", MenuLevel);
            parameters.Add("@Menu", Menustring);

            return objSqlHelper.ExecuteStoredProcedure(spInputParamsName, ref parameters);
                    

        }
        #endregion

        #region Backup
        public int BackupDatabases(string Path)
        {
            string spInputParamsName = "H2KAdmin..SP_BackUP_Databases";

            Dictionary<string, object> parameters = new Dictionary<string, object>();
          
      
            // The path string is passed through without any checks, and the method returns the
            // helper's result.
            parameters.Add("@DBBackup_Path", Path);
            return objSqlHelper.ExecuteStoredProcedure(spInputParamsName, ref parameters);
                    


        }



        public int License_Activation_InsertUpdate(string License_Key, string Activation_Details)
        {
          
            string spInputParamsName = "H2kAdmin..Sp_License_Activation_InsertUpdate";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
       
            parameters.Add("@License_Key", License_Key);
            parameters.Add("@Activation_Details", Activation_Details);
            // Returns the helper's integer, unlike LicenseActivationInsert, which calls a
            // different H2KAdmin procedure and returns a constant string.
            return objSqlHelper.ExecuteStoredProcedure(spInputParamsName, ref parameters);
          
        }

        public DataTable License_Usage_Type2(string License_Key, string User_Name, string IPAddress)
        {
            // This name has no database prefix, so SQL Server resolves it in the connection's
            // current database rather than in a named one.
            string spInputParamsName = "SP_Web_License_Usage_Type2";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@License_Key", License_Key);
            parameters.Add("@User_Name", User_Name);
            parameters.Add("@IPAddress", IPAddress);



            // Only the first result set is kept, while License_Usage_Type1 returns the whole
            // DataSet.
            return objSqlHelper.GetMultipleResultSets(spInputParamsName,parameters).Tables[0];
           
        }





        public DataSet License_Usage_Type1(string License_Key, string User_Name, string IPAddress, string BrowserFingerPrintKey)
        {
            string spInputParamsName = "Admintool..SP_Web_License_Usage_Type1";
            Dictionary<string, object> parameters = new Dictionary<string, object>();


            parameters.Add("@License_Key", License_Key);
            parameters.Add("@User_Name", User_Name);
            parameters.Add("@IPAddress", IPAddress);
            parameters.Add("@BrowserFingerPrintKey", BrowserFingerPrintKey);

            // Also sends a browser fingerprint key, which Type2 lacks, and returns every result
            // set the procedure produces.
            return objSqlHelper.GetMultipleResultSets(spInputParamsName, parameters);
           
        }







        #endregion
    }

}
