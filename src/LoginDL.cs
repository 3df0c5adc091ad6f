/*
 * Wraps login-related procedures: credential lookup, a login-control check that answers through an
 * output message, user-rights checks, audit-trail inserts and PC user ID lookup. Each method
 * builds a parameter dictionary and makes one SqlHelper call. Two procedures are addressed in the
 * H2kAdmin database by a database..procedure name.
 */
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataAccessLayer;
using HighriseEntityFramework;


namespace DataAccessLayer
{
    public class LoginDL
    {
        SqlHelper objSqlHelper;
        public LoginDL()
        {
            objSqlHelper = new SqlHelper();
        }
        /// <summary>
        /// Sends the user name and password as given and returns the whole DataSet, leaving the
        /// caller to read whichever result sets the procedure produced.
        /// </summary>
        public DataSet Authenticate(string strUserName, string strPassword)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
           
            objParam.Add("@UserName", strUserName);
            objParam.Add("@Password", strPassword);

            return objSqlHelper.GetMultipleResultSets("Sp_Web_GetLoginDetails", objParam);
        }

        public string CheckLoginControl(int GUID)
        {
            string strSet = "H2kAdmin..SP_LoginControl_Check";

            Dictionary<string, object> objParam = null;
            List<string> lstOutParam = new List<string>();
            List<int> lstOutParamSize = new List<int>();

            objParam = new Dictionary<string, object>();
            objParam.Add("@GUID", GUID);
            objParam.Add("@MSG", "");

            lstOutParam.Add("@MSG");
            lstOutParamSize.Add(60);
            objSqlHelper.ExecuteStoredProcedure(strSet, ref objParam, lstOutParam, lstOutParamSize);

            // If the helper leaves no @MSG entry in the dictionary, the method returns an empty
            // string.
            string strMSG = "";
            if (objParam.ContainsKey("@MSG"))
            {
                strMSG = objParam["@MSG"].ToString();
            }

            return strMSG;
        }

        /// <summary>
        /// Returns the first table of the rights result. It returns null when the helper gives no
        /// DataSet or a DataSet with no tables, so callers must check for null.
        /// </summary>
        public DataTable CheckUserRight(int intRightID, string strPCUserId, int intRightType, int intRight)
        {
            DataSet ds = new DataSet();
            string strSet = "Sp_Web_CheckUserRights";
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@rightId", intRightID);
            objParam.Add("@PCUSer_Id", strPCUserId);
            objParam.Add("@rightType", intRightType);
            objParam.Add("@right", intRight);
            ds = objSqlHelper.GetMultipleResultSets(strSet, objParam);
            if (ds != null) { 
                if(ds.Tables.Count>0)
                    return ds.Tables[0];
                else
                    return null;
            }
            return null;
        }

        public int LogAuditTrailDetails(ArrayList arrList)
        {

            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@Trail_Id", (object)arrList[0]);
            objParam.Add("@Trail_Type", (object)arrList[1]);
            objParam.Add("@Company_No", (object)arrList[2]);
            objParam.Add("@Acc_Year", (object)arrList[3]);
            objParam.Add("@VType", (object)arrList[4]);
            objParam.Add("@VNO", (object)arrList[5]);
            objParam.Add("@User_Name", (object)arrList[6]);
            objParam.Add("@Host_Name", (object)arrList[7]);
            objParam.Add("@Trail_Date", (object)arrList[8]);
            objParam.Add("@Remark", (object)arrList[9]);
            objParam.Add("@GUID", (object)arrList[10]);
            return objSqlHelper.ExecuteStoredProcedure("SP_AuditTrail_Insert", ref objParam, null);
        }
        /// <summary>
        /// Looks up the PC user ID for a user name and GUID in H2KAdmin and returns the whole
        /// DataSet unchecked.
        /// </summary>
        public DataSet GetPCUserId(string strUserName,int GUID)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("PC_UserNm", strUserName);
            objParam.Add("@GUID", GUID);
            return objSqlHelper.GetMultipleResultSets("H2KAdmin..SP_Web_GetPCUserId", objParam); ;
        }

    }
}
