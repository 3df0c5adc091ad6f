/*
 * Lists and saves general account records for the user's firm through APC_GeneralAccounts. Both
 * methods create a new instance on CurrentDatabase and pass the user's login, decrypted password,
 * DataString and firm number. Any text left in the ref ErrorMessage is handed to
 * ExceptionFormating.SendException before the result is returned.
 */
using System.Data;
using Model.User;
using ldNSDLDLL.Class.Masters;
using Model;
using Model.Helper;

namespace DataAccessLayer
{
    public sealed class dalGeneralAccounts : DALBase
    {
        public dalGeneralAccounts(modUsers oUser) : base(oUser) { }

        public DataTable GeneralAccounts()
        {
            string ErrorMessage = string.Empty;
            APC_GeneralAccounts objAPC_GeneralAccounts = new APC_GeneralAccounts();
            objAPC_GeneralAccounts.OraConnection = CurrentDatabase;

            // The listing takes no caller arguments: the firm number and FiredFrom both come from
            // the user.
            DataTable GeneralAccounts = objAPC_GeneralAccounts.GeneralAccounts(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, user.FiredFrom, ref ErrorMessage);
            if (ExceptionFormating.HasError(ErrorMessage)) { ExceptionFormating.SendException(ErrorMessage); }

            return GeneralAccounts;
        }

        public string ConfigGeneralAccounts(string EntryCode, string AccountCode, string AccountName, string GroupCode, string BranchCode, string GSTNumber)
        {
            string ErrorMessage = string.Empty;
            APC_GeneralAccounts objAPC_GeneralAccounts = new APC_GeneralAccounts();
            objAPC_GeneralAccounts.OraConnection = CurrentDatabase;

            // The six account arguments, GSTNumber included, are forwarded unchanged and in order
            // after the firm number.
            string ReturnValue = objAPC_GeneralAccounts.AddEditDelete(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, EntryCode, AccountCode, AccountName, GroupCode, BranchCode, GSTNumber, ref ErrorMessage);
            if (ExceptionFormating.HasError(ErrorMessage)) { ExceptionFormating.SendException(ErrorMessage); }
            return ReturnValue;
        }
    }
}
