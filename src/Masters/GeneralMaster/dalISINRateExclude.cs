/*
 * Lists ISIN rate exclusion records and applies changes to them through an APC_ISINRateExclude
 * object bound to the base class's current database connection. Both methods pass the current
 * user's login name, decrypted password, data string and firm number, then hand any error text to
 * ExceptionFormating.
 */
#region "Using"

using Model;
using Model.User;
using ldNSDLDLL.Class.Masters;
using Model.Masters.GeneralMaster;
using System.Data;

#endregion

namespace DataAccessLayer.Masters.GeneralMaster
{
    public class dalISINRateExclude : DALBase
    {
        public dalISINRateExclude(modUsers user)
            : base(user)
        {
        }

        public DataTable ISINRateExcludeMaster()
        {
            DataTable dtGroupData = null;
            string strErrMsg = string.Empty;
            APC_ISINRateExclude objISINRate = new APC_ISINRateExclude();
            objISINRate.OraConnection = this.CurrentDatabase;
            // The user's FiredFrom value is passed only on this read path, and error text arrives
            // through the ref argument.
            dtGroupData = objISINRate.ISINRateExclude(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, user.FiredFrom, ref strErrMsg);
            if (ExceptionFormating.HasError(strErrMsg))
                ExceptionFormating.SendException(strErrMsg);           
            return dtGroupData;
        }

        public string ConfigISINRate(modISINRateExclude objISINRate)
        {
            string strErrMsg = string.Empty;
            APC_ISINRateExclude objconfigISINRate = new APC_ISINRateExclude();
            objconfigISINRate.OraConnection = this.CurrentDatabase;
            // The record's status, transaction number, ISIN code and date range go with the user
            // credentials; the method's return value overwrites any ref-written message.
            strErrMsg = objconfigISINRate.AddEditDelete(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, 
                user.FirmNumber, objISINRate.CSTATUS, objISINRate.NTRANNO, objISINRate.CISINCODE, objISINRate.DSTARTDATE, objISINRate.DENDDATE, ref strErrMsg);
            if (ExceptionFormating.HasError(strErrMsg))
                ExceptionFormating.SendException(strErrMsg);
            return strErrMsg;
        }
    }
}
