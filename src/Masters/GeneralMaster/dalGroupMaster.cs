/*
 * Reads and maintains group master records through an APC_GroupMaster object bound to the base
 * class's current database connection. Each call passes the current user's login name, decrypted
 * password, data string and firm number, then sends any non-empty error text to ExceptionFormating
 * before returning.
 */
#region "Using"

using Model;
using Model.User;
using ldNSDLDLL.Class.Masters;
using Model.Masters.GeneralMaster;
using System.Data;

#endregion

namespace DataAccessLayer.Masters.GeneralMaster
{
    public class dalGroupMaster : DALBase
    {
        public dalGroupMaster(modUsers user)
            : base(user)
        {
        }

        public DataTable GroupMaster()
        {
            DataTable dtGroupData = null;
            string strErrMsg = string.Empty;
            APC_GroupMaster objGroupMaster = new APC_GroupMaster();
            objGroupMaster.OraConnection = this.CurrentDatabase;
            // The stored password is decrypted only for this call, and the user's FiredFrom value
            // is passed along; error text comes back through the ref parameter.
            dtGroupData = objGroupMaster.GroupMaster(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, user.FiredFrom, ref strErrMsg);
            if (ExceptionFormating.HasError(strErrMsg))
                ExceptionFormating.SendException(strErrMsg);
            return dtGroupData;
        }

        public string ConfigGroupMaster(modGroupMaster objGroupMaster)
        {
            string strErrMsg = string.Empty;
            APC_GroupMaster objconfiggroupmaster = new APC_GroupMaster();
            objconfiggroupmaster.OraConnection = this.CurrentDatabase;
            // AddEditDelete's return value is assigned after the call, so it replaces anything
            // written into strErrMsg through ref, and that value is what HasError checks.
            strErrMsg = objconfiggroupmaster.AddEditDelete(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, objGroupMaster.CACTION, objGroupMaster.CGROUPCODE, objGroupMaster.CGROUPNAME, objGroupMaster.CREMARKS, ref strErrMsg);
            if (ExceptionFormating.HasError(strErrMsg))
                ExceptionFormating.SendException(strErrMsg);
            return strErrMsg;
        }
    }
}
