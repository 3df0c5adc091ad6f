/*
 * Wraps procedures for menu subscriptions, user-group lookup and membership login bookkeeping,
 * each as one SqlHelper call. Procedure names use the database..procedure form with an empty
 * schema part, which SQL Server resolves to the default schema of the named database. The two read
 * methods return only the first table of the result.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DataAccessLayer;

namespace DataAccessLayer
{
    public class LicenseSubscriptionDL
    {
        SqlHelper objSqlHelper;
        public LicenseSubscriptionDL()
        {
            objSqlHelper = new SqlHelper();
        }
        /// <summary>
        /// Returns Tables[0] directly. There is no check for a null DataSet or a DataSet without
        /// tables, so either case throws here instead of returning null.
        /// </summary>
        public DataTable GetSubscribedMenu(int ModuleID, string key, int MenuLevel)
        {
            string strSet = "admintool..SP_Web_GetMenuSubcription";
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@ModuleID", ModuleID);
            objParam.Add("@LicenseKey", key);
            objParam.Add("@MenuLevel", MenuLevel);

            return objSqlHelper.GetMultipleResultSets(strSet, objParam).Tables[0];
        }
        public DataTable GetUserGroupInfo(int GUID)
        {
            string strSet = "admintool..SP_Web_GetUserGroupInfo";
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@GUID", GUID);
            return objSqlHelper.GetMultipleResultSets(strSet, objParam).Tables[0];
        }
        public int SubscribedMenuInsert(int ModuleID, string key, int MenuLevel, string Menustring)
        {
            string strSet = "admintool..SP_Web_MenuSubcriptionInsert";
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@ModuleID", ModuleID);
            objParam.Add("@LicenseKey", key);
            objParam.Add("@MenuLevel", MenuLevel);
            objParam.Add("@Menu", Menustring);
            return objSqlHelper.ExecuteStoredProcedure(strSet, ref objParam, null);

        }
        /// <summary>
        /// Forwards the nine arguments one-to-one, by name, to the membership procedure in
        /// AdminTool. No time-zone conversion is done, so CurrentTimeUtc and the two dates reach
        /// the procedure exactly as passed.
        /// </summary>
        public int Membership_UpdateUserInfo(
            string ApplicationName,
            string UserName,
            bool IsPasswordCorrect,
            bool UpdateLastLoginActivityDate,
            int MaxInvalidPasswordAttempts,
            int PasswordAttemptWindow,
            DateTime CurrentTimeUtc,
            DateTime LastLoginDate,
            DateTime LastActivityDate)
        {
            string strSet = "AdminTool..aspnet_Membership_UpdateUserInfo";
            Dictionary<string, object> objPrams = new Dictionary<string, object>();
            objPrams.Add("@ApplicationName",ApplicationName);
            objPrams.Add("@UserName",UserName);
            objPrams.Add("@IsPasswordCorrect",IsPasswordCorrect);
            objPrams.Add("@UpdateLastLoginActivityDate",UpdateLastLoginActivityDate);
            objPrams.Add("@MaxInvalidPasswordAttempts",MaxInvalidPasswordAttempts);
            objPrams.Add("@PasswordAttemptWindow",PasswordAttemptWindow);
            objPrams.Add("@CurrentTimeUtc",CurrentTimeUtc);
            objPrams.Add("@LastLoginDate",LastLoginDate);
            objPrams.Add("@LastActivityDate",LastActivityDate);
            return objSqlHelper.ExecuteStoredProcedure(strSet, ref objPrams, null);
        }
    }
}
