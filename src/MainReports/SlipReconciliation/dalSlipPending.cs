/*
 * Fetches slip reconciliation pending-status rows for one date, an instruction value and a branch
 * code through the pending-status component. Both public methods make the same component call with
 * the same arguments and share the same error handling. Exceptions thrown during the call go to
 * Helper.SendException, and an error string that HasError flags is raised through
 * ExceptionFormating afterwards.
 */
using System;
using System.Data;
using ldNSDLDLL.Class.Reports;
using Model.Helper;
using Model.MainReports.SlipReconciliation;

namespace DataAccessLayer.MainReports.SlipReconciliation
{
    public class dalSlipPending : DALBase
    {
        /// <summary>
        /// Function to Instantiate Message Logger
        /// </summary>
        /// <param name="user">user information</param>
        public dalSlipPending(Model.User.modUsers user) : base(user) { }
        public DataTable getSlipPendingDetails(SlipPendingParam vSlipPendingParam)
        {
            // dt stays null if the component call throws; if control continues past the catch,
            // null is what the method returns.
            DataTable dt = null;
            string strErrorMsg = string.Empty;

            try
            {
                APC_SlipReconciliationPendingStatus SPSL = new APC_SlipReconciliationPendingStatus();
                SPSL.OraConnection = CurrentDatabase;

                // Only FromDate is sent as a date; this component takes no end date, unlike the
                // detail and summary lookups.
                dt = SPSL.SlipReconciliationPendingStatus(
                    user.LoginName,
                    EncryptionUtility.Decrypt(user.Password),
                    user.DataString,
                    user.FirmNumber,
                    Convert.ToDateTime(vSlipPendingParam.FromDate),
                    vSlipPendingParam.nInstruction,
                    vSlipPendingParam.BranchCode,
                    user.FiredFrom,
                    ref strErrorMsg);
            }
            catch (Exception Ex)
            {
                Helper.SendException(Ex);
            }
            // This check runs outside the try, so a message raised here is not caught by the
            // handler above.
            if (Model.ExceptionFormating.HasError(strErrorMsg))
                Model.ExceptionFormating.SendException(strErrorMsg);
            return dt;
        }

        /// <summary>
        /// Makes exactly the same component call as getSlipPendingDetails with the same parameter
        /// fields, so both return the same rows for the same input.
        /// </summary>
        public DataTable getSlipPendingZoomDetails(SlipPendingParam vSlipPendingParam)
        {
            DataTable dt = null;
            string strErrorMsg = string.Empty;

            try
            {
                APC_SlipReconciliationPendingStatus SPSL = new APC_SlipReconciliationPendingStatus();
                SPSL.OraConnection = CurrentDatabase;

                dt = SPSL.SlipReconciliationPendingStatus(
                    user.LoginName,
                    EncryptionUtility.Decrypt(user.Password),
                    user.DataString,
                    user.FirmNumber,
                    Convert.ToDateTime(vSlipPendingParam.FromDate),
                    vSlipPendingParam.nInstruction,
                    vSlipPendingParam.BranchCode,
                    user.FiredFrom,
                    ref strErrorMsg);
            }
            catch (Exception Ex)
            {
                Helper.SendException(Ex);
            }
            if (Model.ExceptionFormating.HasError(strErrorMsg))
                Model.ExceptionFormating.SendException(strErrorMsg);
            return dt;
        }
    }
}
