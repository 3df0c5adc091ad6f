/*
 * Lists and saves courier records for the user's firm through APC_CourierMaster. Each method
 * creates a new instance bound to CurrentDatabase and passes the login name, decrypted password,
 * DataString and firm number. Any text left in the ref ErrorMessage is then handed to
 * ExceptionFormating.SendException before the result is returned.
 */
using ldNSDLDLL.Class.Masters;
using Model;
using Model.Helper;
using Model.User;
using System.Data;
namespace DataAccessLayer
{
    public sealed class dalCourierMaster : DALBase
    {
        public dalCourierMaster(modUsers oUser) : base(oUser) { }

        public DataTable CourierMaster()
        {
            string ErrorMessage = string.Empty; DataTable CourierMaster = null;
            APC_CourierMaster objAPC_CourierMaster = new APC_CourierMaster();
            objAPC_CourierMaster.OraConnection = CurrentDatabase;

            // The five trailing arguments are always empty strings here, and FiredFrom comes from
            // the user rather than the caller.
            CourierMaster = objAPC_CourierMaster.CourierMaster(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, user.FiredFrom, ref ErrorMessage, "", "", "", "", "");
            if (ExceptionFormating.HasError(ErrorMessage)) { ExceptionFormating.SendException(ErrorMessage); }

            return CourierMaster;
        }

        public string ConfigCourierMaster(string EntryCode, string CourierCode, string CourierName, string CourierAddress1, string CourierAddress2, string CourierAddress3, string CourierCountry, string CourierState, string CourierCity, string CourierPin, string CourierPhone1, string CourierPhone2, string CourierFax, string CourierEmail, string CourierContactPersonName, string CourierContactPersonDesignation)
        {
            string ErrorMessage = string.Empty; string ReturnValue = string.Empty; 
            APC_CourierMaster objAPC_CourierMaster = new APC_CourierMaster();
            objAPC_CourierMaster.OraConnection = CurrentDatabase;

            // EntryCode and every courier field are forwarded unchanged and in this order, with
            // nothing trimmed or checked here; the string result is returned after the error
            // check.
            ReturnValue = objAPC_CourierMaster.AddEditDelete(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, EntryCode, CourierCode, CourierName, CourierAddress1, CourierAddress2, CourierAddress3, CourierCountry, CourierState, CourierCity, CourierPin, CourierPhone1, CourierPhone2, CourierFax, CourierEmail, CourierContactPersonName, CourierContactPersonDesignation, ref ErrorMessage);
            if (ExceptionFormating.HasError(ErrorMessage)) { ExceptionFormating.SendException(ErrorMessage); }
            return ReturnValue;
        }
    }
}
