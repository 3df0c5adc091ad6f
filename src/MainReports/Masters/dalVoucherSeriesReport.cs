/*
 * Fetches the data table for a voucher series master report or, for any other report name, a
 * general account master report. It calls a report component with the logged-in user's credentials
 * and the client range from the report parameters. The component gets the inherited database
 * connection before its call and writes problems into a by-ref error string, which is checked
 * after the branch and raised through ExceptionFormating.
 */
using System.Data;
using Model;
using Model.MainReports;
using ldNSDLDLL.Class.Reports;
using Model.Helper;
using Model.Settings;

namespace DataAccessLayer.MainReports.Masters
{
    public class dalVoucherSeriesReport : DALBase
    {
        /// <summary>
        /// Function to Instantiate Message Logger
        /// </summary>
        /// <param name="oUser">user information</param>
        public dalVoucherSeriesReport(Model.User.modUsers oUser)
            : base(oUser)
        {
        }
        /// <summary>
        /// Returns whatever table the chosen component produces; dtbl starts as an empty table but
        /// is replaced by the call's result in both branches.
        /// </summary>
        public DataTable getVoucherDetails(ReportBase VoucherSeriesParam)
        {
            DataTable dtbl = new DataTable();
            string strErrorMsg = string.Empty;
            // Only rptVoucherSeriesMaster selects the voucher series component; every other
            // ReportName value falls through to the general account master table.
            if (VoucherSeriesParam.ReportName == ReportName.rptVoucherSeriesMaster)
            {
                APC_VoucherSeriesMaster mstrngTransactions = new APC_VoucherSeriesMaster();
                mstrngTransactions.OraConnection = CurrentDatabase;

                // The stored password is decrypted just for this call. The voucher series call
                // also passes user.FinancialYear, which the general account call below does not.
                dtbl = mstrngTransactions.VoucherSeriesMaster(user.LoginName,
                                                     EncryptionUtility.Decrypt(user.Password),
                                                     user.DataString,
                                                     user.FirmNumber,
                                                     VoucherSeriesParam.FromClientCode,
                                                     VoucherSeriesParam.ToClientCode,
                                                     VoucherSeriesParam.FromClientName,
                                                     VoucherSeriesParam.ToClientName,
                                                     VoucherSeriesParam.UDSClients,
                                                     user.FinancialYear,
                                                     user.FiredFrom,
                                                     ref strErrorMsg);
            }
            else
            {
                // Gets the same client code, client name and UDSClients filters as the voucher
                // series branch, in the same order, but has no financial year argument.
                APC_GeneralAccountMaster mstrngTransactions = new APC_GeneralAccountMaster();
                mstrngTransactions.OraConnection = CurrentDatabase;

                dtbl = mstrngTransactions.GeneralAccountMaster(user.LoginName,
                                                     EncryptionUtility.Decrypt(user.Password),
                                                     user.DataString,
                                                     user.FirmNumber,
                                                     VoucherSeriesParam.FromClientCode,
                                                     VoucherSeriesParam.ToClientCode,
                                                     VoucherSeriesParam.FromClientName,
                                                     VoucherSeriesParam.ToClientName,
                                                     VoucherSeriesParam.UDSClients,
                                                     user.FiredFrom,
                                                     ref strErrorMsg);

            }

            // strErrorMsg starts empty and is filled by whichever component ran; when HasError
            // flags it, SendException raises it before the table is returned.
            if (ExceptionFormating.HasError(strErrorMsg)) ExceptionFormating.SendException(strErrorMsg);
            return dtbl;
        }
    }
}
