/*
 * Lists and maintains remissier master records by delegating to APC_RemissierMaster in ldNSDLDLL.
 * Both methods create the APC object and set CurrentDatabase as its connection. They pass the
 * user's login name, decrypted password, data string and firm number. Error text found in sResult
 * is routed to ExceptionFormating.SendException.
 */
using System.Data;
using System.Data.Common;
using Model;

namespace DataAccessLayer
{
    public sealed class dalRemissierMaster : DALBase
    {
        public dalRemissierMaster(Model.User.modUsers oUser)
            : base(oUser)
        {
        }

        /// <summary>
        /// The table is built entirely by the APC call from the user's credentials, data string,
        /// firm number and FiredFrom value.
        /// </summary>
        public DataTable RemissierMaster(int CurrentRowNo, string ConditionField, string ConditionString, string CondotionValue)
        {
            DataTable dtRemissierMaster = null;
            string sResult = string.Empty;
            ldNSDLDLL.Class.Masters.APC_RemissierMaster apcObj = new ldNSDLDLL.Class.Masters.APC_RemissierMaster();
            apcObj.OraConnection = CurrentDatabase;

            dtRemissierMaster = apcObj.RemissierMaster(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, user.FiredFrom,
                                                        ref sResult);

            if (ExceptionFormating.HasError(sResult))
                ExceptionFormating.SendException(sResult);

            return dtRemissierMaster;
        }


        /// <summary>
        /// Passes EntryCode, the remissier code, the name and three address lines to AddEditDelete.
        /// Errors are read from sResult, and AddEditDelete's return string goes back unchanged.
        /// </summary>
        public string SetRemissierMaster(string EntryCode, string RemissierCode, string RemissierName, string RemissierAddress1, string RemissierAddress2,
                                        string RemissierAddress3)
        {
            string sResult = string.Empty;
            ldNSDLDLL.Class.Masters.APC_RemissierMaster apcObj = new ldNSDLDLL.Class.Masters.APC_RemissierMaster();
            apcObj.OraConnection = CurrentDatabase;

            string sReturnValue = apcObj.AddEditDelete(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, EntryCode,
                                                        RemissierCode, RemissierName, RemissierAddress1, RemissierAddress2, RemissierAddress3, ref sResult);

            if (ExceptionFormating.HasError(sResult))
                ExceptionFormating.SendException(sResult);

            return sReturnValue;
        }

    }
}
