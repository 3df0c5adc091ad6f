/*
 * Returns the client nominee minor-to-major table. APC_ClientNomineeMinortoMajor is given the
 * inherited CurrentDatabase as its connection and is called with the user's login, decrypted
 * password, data string, firm number and FiredFrom value, plus the parameter's BranchCode and date
 * range.
 */
using System.Data;
using Model.MISReports;
using Model.User;
using ldNSDLDLL.Class.Reports.MIS;

namespace DataAccessLayer.MISReports
{
    public class dalClientNomineeMinortoMajor : DALBase
    {
        public dalClientNomineeMinortoMajor(modUsers oUser) : base(oUser) { }

        /// <summary>
        /// Gets ClientNomineeMinortoMajor Details
        /// </summary>
        /// <param name="vmodClientNomineeMinorToMajorparam"></param>
        /// <returns></returns>
        public DataTable getClientNomineeMinorToMajorDetails(modClientNomineeMinorToMajorparam vmodClientNomineeMinorToMajorparam)
        {
            string strDpActErrMsg = string.Empty;

            APC_ClientNomineeMinortoMajor oAPC_ClientNomineeMinortoMajor = new APC_ClientNomineeMinortoMajor();
            oAPC_ClientNomineeMinortoMajor.OraConnection = CurrentDatabase;
            // FromDate and ToDate are passed unconverted, unlike the charges and holding-pattern
            // calls, which run them through Convert.ToDateTime.
            DataTable dtData = oAPC_ClientNomineeMinortoMajor.ClientNomineeMinortoMajor(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password),
                                                                 user.DataString, user.FirmNumber, vmodClientNomineeMinorToMajorparam.BranchCode, vmodClientNomineeMinorToMajorparam.FromDate,
                                                                 vmodClientNomineeMinorToMajorparam.ToDate, user.FiredFrom, ref strDpActErrMsg);

            // Thrown exceptions are not caught here. A message returned by reference is forwarded
            // only when HasError accepts it, and the table is returned either way.
            if (Model.ExceptionFormating.HasError(strDpActErrMsg))
                Model.ExceptionFormating.SendException(strDpActErrMsg);

            return dtData;
        }      
    }
}
