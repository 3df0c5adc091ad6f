/*
 * Fetches cheque deposit voucher data for one account code, a date range and a voucher number
 * range through the cheque deposit component, raising any error string the component returns.
 */
using System;
using System.Data;
using Model;
using Model.MainReports.VoucherPrinting;
using Model.MainReports;
using Model.Helper;
using ldNSDLDLL.Class.Reports;

namespace DataAccessLayer.MainReports.VoucherPrinting
{
    public sealed class dalChequeDeposit : DALBase
    {
        /// <summary>
        /// Function to Instantiate Message Logger
        /// </summary>
        /// <param name="oUser">user information</param>
        public dalChequeDeposit(Model.User.modUsers oUser)
            : base(oUser)
        {
        }
        public DataTable getChequeDeposit(ChequeDepositParam vChequeDepositParam)
        {
            string strErrorMsg = string.Empty;

            DataTable dt = null;
            APC_ChequeDeposit ChequeDeposit = new APC_ChequeDeposit();
            ChequeDeposit.OraConnection = CurrentDatabase;


            // Unlike the cash/bank voucher lookups, this call passes no client ranges and no
            // UDSClients. The rows are selected by CACCOUNTCODE together with the dates and
            // voucher numbers, and the user's financial year is added.
            dt = ChequeDeposit.ChequeDeposit(
              user.LoginName,
              EncryptionUtility.Decrypt(user.Password),
              user.DataString,
              user.FirmNumber,
              Convert.ToDateTime(vChequeDepositParam.FromDate),
              Convert.ToDateTime(vChequeDepositParam.ToDate),
              vChequeDepositParam.CACCOUNTCODE,
              vChequeDepositParam.cFromVoucherNo,
              vChequeDepositParam.cToVoucherNo,
              user.FinancialYear,
              user.FiredFrom,
              ref strErrorMsg);

            // A message flagged by HasError is raised before the table is returned.
            if (ExceptionFormating.HasError(strErrorMsg)) ExceptionFormating.SendException(strErrorMsg);
            return dt;
        }
    }
}
