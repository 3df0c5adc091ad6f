/*
 * Lists and saves holidays for the user's firm through APC_HolidayMaster. Both methods create a
 * new instance bound to CurrentDatabase, call it with the user's login, decrypted password and
 * DataString, and send any ErrorMessage text to ExceptionFormating.SendException.
 */
using ldNSDLDLL.Class.Masters;
using Model;
using Model.Helper;
using Model.User;
using System.Data;

namespace DataAccessLayer
{
    public sealed class dalHolidayMaster : DALBase
    {
        public dalHolidayMaster(modUsers oUser) : base(oUser) { }

        public DataTable HolidayMaster(string FinancialYear)
        {
            DataTable HolidayMaster = null;
            string ErrorMessage = string.Empty;
            APC_HolidayMaster objAPC_HolidayMaster = new APC_HolidayMaster();
            objAPC_HolidayMaster.OraConnection = CurrentDatabase;

            // The list is requested for the one FinancialYear given, passed through unchanged.
            HolidayMaster = objAPC_HolidayMaster.HolidayMaster(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, FinancialYear, user.FiredFrom, ref ErrorMessage);
            if (ExceptionFormating.HasError(ErrorMessage)) { ExceptionFormating.SendException(ErrorMessage); }
            return HolidayMaster;
        }

        public string ConfigHolidayMaster(string EntryCode, string FinancialYear, string HolidayDate, string HolidayDescription)
        {
            string ErrorMessage = string.Empty;
            APC_HolidayMaster objAPC_HolidayMaster = new APC_HolidayMaster();
            objAPC_HolidayMaster.OraConnection = CurrentDatabase;

            // HolidayDate stays a string in this layer, so no parsing or date formatting is
            // applied before it reaches AddEditDelete.
            string ReturnValue = objAPC_HolidayMaster.AddEditDelete(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, EntryCode, FinancialYear, HolidayDate, HolidayDescription, ref ErrorMessage);
            if (ExceptionFormating.HasError(ErrorMessage)) { ExceptionFormating.SendException(ErrorMessage); }
            return ReturnValue;
        }
    }
}
