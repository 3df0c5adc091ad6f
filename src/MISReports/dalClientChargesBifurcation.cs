/*
 * Produces the client charges bifurcation table for a date range by handing the work to
 * APC_ClientChargesBifurcation, using the inherited CurrentDatabase as its connection. Errors are
 * reported two ways: thrown exceptions go to Helper.SendException, and a message written into
 * strDpActErrMsg is checked with ExceptionFormating.HasError.
 */
using System;
using System.Data;
using Model.MISReports;
using Model.User;
using ldNSDLDLL.Class.Reports.MIS;

namespace DataAccessLayer.MISReports
{
    public class dalClientChargesBifurcation : DALBase
    {
        public dalClientChargesBifurcation(modUsers user) : base(user) { }

        public DataTable getClientChargesBifurcation(ClientChargesBifurcationParam vClientChargesBifurcationParam)
        {
            DataTable dtData = null;
            string strDpActErrMsg = string.Empty;

            try
            {
                APC_ClientChargesBifurcation oAPC_ClientChargesBifurcation = new APC_ClientChargesBifurcation();

                oAPC_ClientChargesBifurcation.OraConnection = this.CurrentDatabase;
               
                // Both dates go through Convert.ToDateTime, and the password is decrypted before
                // the call; strDpActErrMsg starts empty and is filled by reference.
                dtData = oAPC_ClientChargesBifurcation.ClientChargesBifurcation(this.user.LoginName, Model.Helper.EncryptionUtility.Decrypt(this.user.Password), this.user.DataString, this.user.FirmNumber,
                                                                       Convert.ToDateTime(vClientChargesBifurcationParam.FromDate), Convert.ToDateTime(vClientChargesBifurcationParam.ToDate), this.user.FiredFrom, ref strDpActErrMsg);
                if (Model.ExceptionFormating.HasError(strDpActErrMsg))
                    Model.ExceptionFormating.SendException(strDpActErrMsg);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // If an exception is thrown before the call completes, dtData keeps its initial null
            // and null is returned.
            return dtData;
        }
    }
}
