/*
 * Reads and maintains SMS provider settings for the firm through an APC_SMSProviderMaster helper
 * bound to CurrentDatabase. getSMSProviderData returns the helper's table after routing any error
 * text through ExceptionFormating. AddEditDeleteDetails passes COPTION together with the
 * provider's link, captions, user id, password, sender and feed id, plus the user's credentials
 * and FiredFrom.
 */
using Model.User;
using System.Data;

namespace DataAccessLayer.Masters.GeneralMaster
{
    public class dalSMSProvider :DALBase
    {
        public dalSMSProvider(modUsers user)
            :base(user)
        {
        }
        
        public DataTable getSMSProviderData()
        {
            DataTable _objDtb = null;
            string _strError = string.Empty;
            ldNSDLDLL.Class.Masters.APC_SMSProviderMaster oSelvotec = new ldNSDLDLL.Class.Masters.APC_SMSProviderMaster
                                                                      {OraConnection = CurrentDatabase};


            _objDtb = oSelvotec.SMSProviderMaster(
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
        /// Returns the helper's return value, not the ref text that is checked for errors.
        /// </summary>
        public string AddEditDeleteDetails(Model.Masters.GeneralMaster.modSMSProvider modParam)
        {
            string _strError;
            string _result = string.Empty;
            ldNSDLDLL.Class.Masters.APC_SMSProviderMaster oSelvotec = new ldNSDLDLL.Class.Masters.APC_SMSProviderMaster
                                                                      {OraConnection = CurrentDatabase};


            // Here the return value and the ref output are kept apart. The return lands in
            // _strError and becomes the method's result, while _result receives the ref output.
            _strError = oSelvotec.AddEditDelete(
                                user.LoginName,
                                Model.Helper.EncryptionUtility.Decrypt(user.Password),
                                user.DataString, user.FirmNumber,
                                modParam.COPTION,
                                modParam.NSMSPROVIDER,
                                modParam.CSMSPROVIDERLINK,
                                modParam.CSMSUSERIDCAPTION,
                                modParam.CSMSUSERID,
                                modParam.CSMSUSERPWDCAPTION,
                                modParam.CSMSUSERPWD,
                                modParam.CPHONENOCAPTION,
                                modParam.CTEXTCAPTION,
                                modParam.CMESSAGESENDER,
                                modParam.CFEEDID,
                                user.FiredFrom, ref _result);

            // Only the ref output in _result is checked for errors; _strError is passed back to
            // the caller as is.
            if (Model.ExceptionFormating.HasError(_result))
                Model.ExceptionFormating.SendException(_result);
            return _strError;
        }
    }
}
