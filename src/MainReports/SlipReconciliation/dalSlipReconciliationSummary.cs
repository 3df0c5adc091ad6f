/*
 * Fetches slip reconciliation summary rows for a date range, an instruction value and a branch
 * code through the reconciliation summary component, using the logged-in user's decrypted
 * credentials and the inherited database connection.
 */
using System;
using System.Data;
using ldNSDLDLL.Class.Reports;
using Model.Helper;
using Model.MainReports.SlipReconciliation;

namespace DataAccessLayer.MainReports.SlipReconciliation
{
    public class dalSlipReconciliationSummary : DALBase
    {
        /// <summary>
        /// Function to Instantiate Message Logger
        /// </summary>
        /// <param name="user">user information</param>
        public dalSlipReconciliationSummary(Model.User.modUsers user): base(user){}
        public DataTable getSlipReconciliationSummarys(SlipReconciliationSummaryParam vSlipReconciliationSummaryParam)
        {
            // Stays null when the component call throws, so a null result means the catch ran and
            // did not rethrow.
            DataTable dt = null;
            string strErrorMsg = string.Empty;
            try
            {
                APC_SlipReconciliationSummary sRS = new APC_SlipReconciliationSummary();
                sRS.OraConnection = CurrentDatabase;

                // Takes the same arguments as the detail lookup: from and to dates, the
                // instruction value and the branch code.
                dt = sRS.SlipReconciliationSummary(
                    user.LoginName,
                    EncryptionUtility.Decrypt(user.Password),
                    user.DataString,
                    user.FirmNumber,
                    Convert.ToDateTime(vSlipReconciliationSummaryParam.FromDate),
                    Convert.ToDateTime(vSlipReconciliationSummaryParam.ToDate), 
                    vSlipReconciliationSummaryParam.nInstruction,
                    vSlipReconciliationSummaryParam.BranchCode,
                    user.FiredFrom,
                    ref strErrorMsg);
                // Because this check is inside the try, an exception raised for the component's
                // error string is caught below and routed through Helper.SendException.
                if (Model.ExceptionFormating.HasError(strErrorMsg))
                    Model.ExceptionFormating.SendException(strErrorMsg);
            }
            catch (Exception Ex)
            {
                Helper.SendException(Ex);
                
            }
            return dt;
        }
    }
}
