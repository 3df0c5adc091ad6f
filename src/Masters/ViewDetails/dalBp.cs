/*
 * Loads business-partner master rows through the external BusinessPartnerMaster call, passing the
 * user's login, decrypted password, data string, firm and FiredFrom. Any error message the call
 * returns is raised through ExceptionFormating.
 */
using System.Data;
using Model;
using Model.User;
using ldNSDLDLL.Class.Masters;

namespace DataAccessLayer.Masters.ViewDetails
{
    public sealed class dalBp : DALBase
    {
        public dalBp(modUsers oUser)
            : base(oUser)
        {
        }

        public DataTable getBPId()
        {
            // This empty table is replaced by the call's result.
            DataTable _dtMasterBankDetail = new DataTable();
            string msg = string.Empty;
            APC_BusinessPartnerMaster _objActCategoryDetail = new APC_BusinessPartnerMaster { OraConnection = CurrentDatabase };

            _dtMasterBankDetail = _objActCategoryDetail.BusinessPartnerMaster(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, user.FiredFrom, ref msg);
            if (ExceptionFormating.HasError(msg)) ExceptionFormating.SendException(msg);

            return _dtMasterBankDetail;
        }
    }
}
