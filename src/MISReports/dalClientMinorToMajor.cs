/*
 * Returns the client minor-to-major table for a branch and date range. It sets up
 * APC_ClientMinortoMajor with the inherited CurrentDatabase and passes it the user's credentials,
 * firm and FiredFrom value, together with the parameter's BranchCode, FromDate and ToDate as
 * given.
 */
using System.Data;
using Model.MISReports;
using Model.User;
using ldNSDLDLL.Class.Reports.MIS;

namespace DataAccessLayer.MISReports
{
    public class dalClientMinorToMajor : DALBase
    {
        public dalClientMinorToMajor(modUsers oUser) : base(oUser) { }

        /// <summary>
        /// Gets ClientMinor toMajor Details 
        /// </summary>
        /// <param name="vmodClientMinorToMajorparam"></param>
        /// <returns></returns>
        public DataTable getClientMinorToMajorDetails(modClientMinorToMajorparam vmodClientMinorToMajorparam)
        {
            string strDpActErrMsg = string.Empty;
            APC_ClientMinortoMajor oAPC_ClientMinortoMajor = new APC_ClientMinortoMajor();
            oAPC_ClientMinortoMajor.OraConnection = CurrentDatabase;
            DataTable dtData = oAPC_ClientMinortoMajor.ClientMinortoMajor(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString,
                                                                 user.FirmNumber, vmodClientMinorToMajorparam.BranchCode, vmodClientMinorToMajorparam.FromDate, vmodClientMinorToMajorparam.ToDate, user.FiredFrom, ref strDpActErrMsg);

            // No try/catch surrounds the call, so exceptions reach the caller. An error reported
            // only through strDpActErrMsg is forwarded to ExceptionFormating.SendException, and
            // dtData is returned whether or not one was reported.
            if (Model.ExceptionFormating.HasError(strDpActErrMsg))
                Model.ExceptionFormating.SendException(strDpActErrMsg);

            return dtData;
        }
    }
}
