/*
 * Lists and changes SMS message details through an APC_SMSMessageDetails helper bound to
 * CurrentDatabase, using the user's credentials, data string and firm number. The change method
 * sends an action code, an output type and the message text. Both methods push returned error text
 * through ExceptionFormating before returning.
 */
using Model.User;
using System.Data;

namespace DataAccessLayer.Masters.GeneralMaster
{
    public sealed class dalSMSMsgDetails : DALBase
    {
        public dalSMSMsgDetails(modUsers user)
            : base(user)
        {
        }

        public DataTable GetSMSMsgDetails()
        {
            DataTable _objDtb = null;
            string _strError = string.Empty;
            ldNSDLDLL.Class.Masters.APC_SMSMessageDetails oSelvotec = new ldNSDLDLL.Class.Masters.APC_SMSMessageDetails
                                                                      {OraConnection = CurrentDatabase};


            // The table comes straight from the helper, with FiredFrom passed along; any error
            // arrives only through _strError.
            _objDtb = oSelvotec.SMSMessageDetails(
                            user.LoginName,
                            Model.Helper.EncryptionUtility.Decrypt(user.Password),
                            user.DataString, user.FirmNumber,
                            user.FiredFrom, ref _strError);
            if (Model.ExceptionFormating.HasError(_strError))
                Model.ExceptionFormating.SendException(_strError);
            return _objDtb;
        }

        /// <summary>
        /// To Add/Modify/Delete Data from SMS Message Details
        /// </summary>
        public string ConfigSMSMsgdetails(Model.Masters.GeneralMaster.modSMSMsgDetails objSMSMsgDetails)
        {
            string _mResult = string.Empty;
            ldNSDLDLL.Class.Masters.APC_SMSMessageDetails oSelvotec = new ldNSDLDLL.Class.Masters.APC_SMSMessageDetails
                                                                      {OraConnection = CurrentDatabase};


            // Each single quote in the message is doubled before the call, so "don't" reaches the
            // helper as "don''t". A null CSMSMESSAGE throws NullReferenceException at this point,
            // before the helper runs.
            _mResult = oSelvotec.AddEditDelete(user.LoginName,
                                           Model.Helper.EncryptionUtility.Decrypt(user.Password),
                                           user.DataString, user.FirmNumber,
                                           objSMSMsgDetails.CACTION, objSMSMsgDetails.NSMSOUTPUTTYPE,
                                           objSMSMsgDetails.CSMSMESSAGE.Replace("'", "''"), ref _mResult);


            if (Model.ExceptionFormating.HasError(_mResult))
                Model.ExceptionFormating.SendException(_mResult);


            return _mResult;
        }
    }
}
