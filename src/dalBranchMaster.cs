/*
 * Reads and maintains branch records for the user's firm. BranchMaster pages through branches with
 * a caller-supplied row number and condition via the branch master component. BranchMasterCode
 * lists every branch code and name, sorted by name, with a direct SQL query. ConfigBranchMaster
 * passes a modBranch and its action to the same component's AddEditDelete call. Component errors
 * come back as message strings and are raised through ExceptionFormating.
 */
using System;
using System.Text;
using System.Data;
using Model;
using ldNSDLDLL.Class.Masters;
using Model.Helper;
using Model.User;
using Model.Masters;

namespace DataAccessLayer
{
    public sealed class dalBranchMaster : DALBase
    {
        public dalBranchMaster(Model.User.modUsers oUser)
            : base(oUser)
        {
        }

        /// <summary>
        /// CurrentRowNo and the three condition strings are passed to the component unchanged; the
        /// five trailing empty strings fill its remaining arguments.
        /// </summary>
        public DataTable BranchMaster(int CurrentRowNo, string ConditionField, string ConditionString, string CondotionValue)
        {
			DataTable dtlstClient = null;
            APC_BranchMaster BranchMaster = new APC_BranchMaster();
            BranchMaster.OraConnection = CurrentDatabase;
            dtlstClient = BranchMaster.BranchMaster(
               user.LoginName,
               EncryptionUtility.Decrypt(user.Password),
               user.DataString,
               user.FirmNumber, CurrentRowNo, ConditionField,
               ConditionString, CondotionValue, user.FiredFrom,
               "", "", "", "", "");
           
            // This component does not take a by-ref error string; its error is read from the
            // BranchMaster_ErrorMessage property after the call.
            string strErrorMsg = BranchMaster.BranchMaster_ErrorMessage;

            if (ExceptionFormating.HasError(strErrorMsg)) ExceptionFormating.SendException(strErrorMsg);

            return dtlstClient;
        }


        public DataTable BranchMasterCode()
        {
            DataSet dtlstClient = null;
            StringBuilder stbQuery = new StringBuilder();
            try
            {
                stbQuery.Append("SELECT ");
                stbQuery.Append("CBRANCHCODE,CBRANCHNAME ");
                stbQuery.Append("FROM TBLBRMAST ");
                // Filtered only by firm number, with no branch-login condition, and ordered by
                // CBRANCHNAME.
                stbQuery.Append(string.Format("WHERE NFIRMNUMBER={0} ORDER BY CBRANCHNAME", user.FirmNumber));

                System.Data.Common.DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(stbQuery));
                dtlstClient = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dtlstClient.Tables[0];
        }

        public string ConfigBranchMaster(modBranch branch)
        {
			APC_BranchMaster BranchMaster = new APC_BranchMaster();
            BranchMaster.OraConnection = CurrentDatabase;
            // branch.action is passed along with every branch field. The string AddEditDelete
            // returns is both the input to the error check and the method's result.
            string msg = BranchMaster.AddEditDelete(
               user.LoginName,
               EncryptionUtility.Decrypt(user.Password),
               user.DataString,
               user.FirmNumber,
               branch.action, 
               branch.CBRANCHCODE,
               branch.CBRANCHNAME,
               branch.CBRANCHADDRESS1,
               branch.CBRANCHADDRESS2,
               branch.CBRANCHADDRESS3,
               branch.CBRANCHCITY,
               branch.CBRANCHSTATE, 
               branch.CBRANCHCOUNTRY, 
               branch.CBRANCHZIP,
               branch.CBRANCHPHONE1, 
               branch.CBRANCHFAX, 
               branch.CBRANCHEMAIL, 
               branch.CROCODE, 
               branch.DACTIVATEDATE,
               branch.DDEACTIVATEDATE,
               branch.CREMARKS,
               branch.CBRANCHSTATUS, 
               branch.CCONTACTPERSON,
               branch.CDESIGNATION, 
               branch.CPERSONTRAINEDIN);

            // When HasError flags msg it is raised; otherwise the same msg is returned to the
            // caller.
            if (ExceptionFormating.HasError(msg)) ExceptionFormating.SendException(msg);
            return msg;
        }
    }
}
