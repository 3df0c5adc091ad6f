/*
 * Reads and changes rejection master entries through an APC_RejectionMaster helper that shares
 * this DAL's CurrentDatabase. GetRejectionMaster passes the user's login, decrypted password, data
 * string, firm number and FiredFrom, and returns the helper's table. ConfigRejectionMaster passes
 * an action code together with a rejection code and reason. In both methods, returned error text
 * is checked with ExceptionFormating.HasError and handed to SendException.
 */
using Model.User;
using System.Data;

namespace DataAccessLayer.Masters.GeneralMaster
{
    public class dalRejectionMaster : DALBase
    {
        public dalRejectionMaster(modUsers user)
            : base(user)
        {
        }

        public DataTable GetRejectionMaster()
        {
            DataTable _objDtb = null;
            string _strError = string.Empty;
            ldNSDLDLL.Class.Masters.APC_RejectionMaster oSelvotec = new ldNSDLDLL.Class.Masters.APC_RejectionMaster
                                                                    {OraConnection = CurrentDatabase};

            // _strError starts empty and can only change through the ref argument, so HasError
            // sees exactly what the helper reported.
            _objDtb = oSelvotec.RejectionMaster(
                        user.LoginName,
                        Model.Helper.EncryptionUtility.Decrypt(user.Password),
                        user.DataString,
                        user.FirmNumber,
                        user.FiredFrom,
                        ref _strError);
            if (Model.ExceptionFormating.HasError(_strError))
                Model.ExceptionFormating.SendException(_strError);
            return _objDtb;
        }


        /// <summary>
        /// To Add/Modify/Delete Data from Rejection Master
        /// </summary>
        public string ConfigRejectionMaster(Model.Masters.GeneralMaster.modRejectionDetails objRejectionMaster)
        {
            string _mResult = string.Empty;
            ldNSDLDLL.Class.Masters.APC_RejectionMaster oSelvotec = new ldNSDLDLL.Class.Masters.APC_RejectionMaster
                                                                    {OraConnection = CurrentDatabase};

            // The helper's return value is assigned after the call and replaces the ref output in
            // _mResult, so the string checked and returned is the return value.
            _mResult = oSelvotec.AddEditDelete(user.LoginName,
                                           Model.Helper.EncryptionUtility.Decrypt(user.Password),
                                           user.DataString,
                                           user.FirmNumber,
                                           objRejectionMaster.CACTION,
                                           objRejectionMaster.CREJECTIONCODE,
                                           objRejectionMaster.CREJECTIONREASON,
                                           ref _mResult);


            if (Model.ExceptionFormating.HasError(_mResult))
                Model.ExceptionFormating.SendException(_mResult);


            return _mResult;
        }
    }
}
