/*
 * Reads and saves sub-family master records for the logged-in user through the APC_SubFamilyMaster
 * library class. Each method creates a fresh library object on the base class's CurrentDatabase
 * connection and passes the user's login name, decrypted password, data string and firm number.
 * Error text comes back in a ref string, which ExceptionFormating checks before the result is
 * returned.
 */
using ldNSDLDLL.Class.Masters;
using Model;
using Model.User;
using System.Data;

namespace DataAccessLayer
{
    #region Sub-Family Master

    /// <summary>
    ///  Add/Edit/Display SubFamily Master
    /// </summary>
    public sealed class dalSubFamilyMaster : DALBase
    {
        /// <summary>
        /// The user object is handed to DALBase, which supplies the user and CurrentDatabase
        /// members that both methods read.
        /// </summary>
        public dalSubFamilyMaster(modUsers oUser)
            : base(oUser)
        {
        }

        /// <summary>
        /// Returns the sub-family list as a DataTable. Besides the common login values, it also
        /// passes the user's FiredFrom value, which the save method does not.
        /// </summary>
        public DataTable SubFamilyMaster()
        {
            string sMessBoxString = string.Empty;
            DataTable dt = new DataTable();
            APC_SubFamilyMaster dllSubmaster = new APC_SubFamilyMaster();
            // Assigned before the library call so that the query runs on the connection held by
            // the base class.
            dllSubmaster.OraConnection = CurrentDatabase;
            // The stored password is decrypted on every call, so the library receives the
            // decrypted value while the user object keeps the encrypted one.
            dt = dllSubmaster.SubFamilyMaster(user.LoginName
                                            , Model.Helper.EncryptionUtility.Decrypt(user.Password)
                                            , user.DataString
                                            , user.FirmNumber
                                            , user.FiredFrom
                                            , ref sMessBoxString);
            if (ExceptionFormating.HasError(sMessBoxString))
                ExceptionFormating.SendException(sMessBoxString);
            return dt;
        }

        public string ConfigSubFamilyMaster(string EntryCode
                                             , string SubFamilyCode
                                             , string SubFamilyName
                                             , string FamilyCode
                                             , string SubFamilyAddress1
                                             , string SubFamilyAddress2
                                             , string SubFamilyAddress3
                                             , string SubFamilyCity
                                             , string SubFamilyState
                                             , string SubFamilyCountry
                                             , string SubFamilyPinCode)
        {
            string sMessBoxString = string.Empty;
            APC_SubFamilyMaster dllSubFamilyMaster = new APC_SubFamilyMaster();
            dllSubFamilyMaster.OraConnection = CurrentDatabase;
            // The eleven values are forwarded in the order they were received, so this argument
            // list must line up position by position with AddEditDelete. The result string is
            // returned as the library gave it.
            string objResult = dllSubFamilyMaster.AddEditDelete(user.LoginName
                                 , Model.Helper.EncryptionUtility.Decrypt(user.Password)
                                 , user.DataString
                                 , user.FirmNumber
                                 , EntryCode
                                 , SubFamilyCode
                                 , SubFamilyName
                                 , FamilyCode
                                 , SubFamilyAddress1
                                 , SubFamilyAddress2
                                 , SubFamilyAddress3
                                 , SubFamilyCity
                                 , SubFamilyState
                                 , SubFamilyCountry
                                 , SubFamilyPinCode
                                 , ref sMessBoxString
                                 );
            if (ExceptionFormating.HasError(sMessBoxString))
                ExceptionFormating.SendException(sMessBoxString);
            return objResult;
        }

        #endregion
    }
}
