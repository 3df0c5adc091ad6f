/*
 * Fetches slip reconciliation detail rows for a date range, an instruction value and a branch code
 * through the reconciliation detail component, using the logged-in user's decrypted credentials
 * and the inherited database connection.
 */
using System;
using System.Data;
using ldNSDLDLL.Class.Reports;
using Model.Helper;
using Model.MainReports.SlipReconciliation;

namespace DataAccessLayer.MainReports.SlipReconciliation
{
    public class dalSlipReconciliationDetail : DALBase
    {
        /// <summary>
        /// Function to Instantiate Message Logger
        /// </summary>
        /// <param name="user">user information</param>
        public dalSlipReconciliationDetail(Model.User.modUsers user): base (user){}
        public DataTable getSlipReconciliationDetails(SlipReconciliationDetailParam vSlipReconciliationDetailParam)
        {
            // Stays null when the component call throws, so a null result means the catch ran and
            // did not rethrow.
            DataTable dt = null;
            string strErrorMsg = string.Empty;

            try
            {
                APC_SlipReconciliationDetail sRD = new APC_SlipReconciliationDetail();
                sRD.OraConnection = CurrentDatabase;
                dt = sRD.SlipReconciliationDetail(
                    user.LoginName,
                    EncryptionUtility.Decrypt(user.Password),
                    user.DataString,
                    user.FirmNumber,
                    Convert.ToDateTime(vSlipReconciliationDetailParam.FromDate),
                    Convert.ToDateTime(vSlipReconciliationDetailParam.ToDate), 
                    vSlipReconciliationDetailParam.nInstruction,
                    vSlipReconciliationDetailParam.BranchCode,
                    user.FiredFrom,
                    ref strErrorMsg);
                // The error-string check sits inside the try, so whatever SendException throws for
                // it is caught below and passed on to Helper.SendException.
                if (Model.ExceptionFormating.HasError(strErrorMsg))
                    Model.ExceptionFormating.SendException(strErrorMsg);




            }
            catch (Exception Ex)
            {
                Helper.SendException(Ex);
                
            }
            // Returns the component's table, or null when the call threw and the catch did not
            // rethrow.
            return dt;
        }
    }
}
