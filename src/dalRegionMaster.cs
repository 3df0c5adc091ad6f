/*
 * Fetches and maintains region master records through APC_RegionMaster from ldNSDLDLL, so no SQL
 * is written here. Each method builds a new APC object and gives it CurrentDatabase as its
 * connection. It then passes the user's login name, decrypted password, data string and firm
 * number. Text that ExceptionFormating.HasError flags is passed to
 * ExceptionFormating.SendException before the result is returned.
 */
using System;
using System.Data;
using System.Data.Common;
using Model;
using ldNSDLDLL;

namespace DataAccessLayer
{
    public sealed class dalRegionMaster : DALBase
    {
        public dalRegionMaster(Model.User.modUsers oUser)
            : base(oUser)
        {
        }

        public DataTable RegionMaster()
        {
            string sResult = string.Empty;
            DataTable dtRegionMaster = new DataTable();
            ldNSDLDLL.Class.Masters.APC_RegionMaster apcObj = new ldNSDLDLL.Class.Masters.APC_RegionMaster();
            // The APC object is given this class's database before any call is made on it.
            apcObj.OraConnection = CurrentDatabase;
            dtRegionMaster = apcObj.RegionMaster(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, user.FiredFrom,
                            ref sResult);

            // In this call the APC method reports errors through the sResult ref argument, and the
            // table comes back as the return value.
            if (ExceptionFormating.HasError(sResult))
                ExceptionFormating.SendException(sResult);

            return dtRegionMaster;
        }

        public string ConfigRegionMaster(Model.Masters.modRegionMaster regionMaster)
        {
            string sResult = string.Empty;
            ldNSDLDLL.Class.Masters.APC_RegionMaster apcObj = new ldNSDLDLL.Class.Masters.APC_RegionMaster();
            apcObj.OraConnection = CurrentDatabase;

            string sReturnValue = apcObj.AddEditDelete(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber,
                                                        regionMaster.Action, regionMaster.CROCODE, regionMaster.CRONAME, regionMaster.CADDRESS1, regionMaster.CADDRESS2,
                                                        regionMaster.CADDRESS3, regionMaster.CSTATE, regionMaster.CCITY, regionMaster.CPIN, regionMaster.CZOCODE, ref sResult);

            // Here the returned string itself is checked for error text, and that same string goes
            // back to the caller.
            if (ExceptionFormating.HasError(sReturnValue))
                ExceptionFormating.SendException(sReturnValue);

            return sReturnValue;
        }

    }
}
