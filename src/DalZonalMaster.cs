/*
 * Loads and saves zonal master records through the APC_ZonalMaster library class, using the
 * connection and user held by DALBase. Both methods build a new library object per call, supply
 * the user's login values with the password decrypted, and pass error text to ExceptionFormating
 * before returning.
 */
using ldNSDLDLL.Class.Masters;
using Model;
using Model.Masters;
using Model.User;
using System;
using System.Data;

namespace DataAccessLayer
{
    #region Zonal Master
    /// <summary>
    /// Add Edit Delete Zonal Master
    /// </summary>
    public sealed class dalZonalMaster : DALBase
    {
        public dalZonalMaster(modUsers oUser) : base(oUser) { }
        /// <summary>
        /// Load Zonal Master
        /// </summary>
        public DataTable ZonalMaster()
        {
            DataTable dt = null;
            string sMessBoxString = string.Empty;
            APC_ZonalMaster dllzonalmaster = new APC_ZonalMaster();
            dllzonalmaster.OraConnection = CurrentDatabase;
            // FiredFrom is sent only on this read. The save passes the fields of a modZonalMaster
            // instead.
            dt = dllzonalmaster.ZonalMaster(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, user.FiredFrom, ref sMessBoxString);
            if (ExceptionFormating.HasError(sMessBoxString))
                ExceptionFormating.SendException(sMessBoxString);
            return dt;
        }

        /// <summary>
        ///  Config Zonal Master
        /// </summary>
        public string ConfigZonalMaster(modZonalMaster zonalMaster)
        {
            string sMessBoxString = string.Empty;
            APC_ZonalMaster dllZonalMaster = new APC_ZonalMaster();
            dllZonalMaster.OraConnection = CurrentDatabase;
            // The model's Action value goes ahead of the record fields, which follow the library's
            // order where state comes before city. Swapping CSTATE and CCITY here would hand each
            // value to the other's parameter.
            string objResult = dllZonalMaster.AddEditDelete(user.LoginName
                                 , Model.Helper.EncryptionUtility.Decrypt(user.Password)
                                 , user.DataString
                                 , user.FirmNumber
                                 , zonalMaster.Action
                                 , zonalMaster.CZOCODE
                                 , zonalMaster.CZONAME
                                 , zonalMaster.CADDRESS1
                                 , zonalMaster.CADDRESS2
                                 , zonalMaster.CADDRESS3
                                 , zonalMaster.CSTATE
                                 , zonalMaster.CCITY
                                 , zonalMaster.CPIN
                                 , ref sMessBoxString );
            if (ExceptionFormating.HasError(objResult))
                ExceptionFormating.SendException(objResult);
            return objResult;
        }
    }
    #endregion
}
