/*
 * Fetches the data for printing cash/bank receipt, cash/bank payment and journal vouchers. Each
 * method creates its own report component, gives it the inherited database connection and passes
 * the same filters from one CashBankRcptPymntParam: a date range, client code and client name
 * ranges, a voucher number range and UDSClients, plus the user's financial year. The component
 * writes any failure into a by-ref error string, which is checked with HasError before the table
 * is returned. None of the methods catches exceptions, so conversion or component failures reach
 * the caller.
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
    public sealed class dalCashBankRcptPymnt : DALBase
    {
        /// <summary>
        /// Function to Instantiate Message Logger
        /// </summary>
        /// <param name="oUser">user information</param>
        public dalCashBankRcptPymnt(Model.User.modUsers oUser)
            : base(oUser)
        {
        }


        /// <summary>
        /// Receipt vouchers only; the payment and journal methods below differ from this one only
        /// in the component they create and call.
        /// </summary>
        public DataTable getCashBankReceipt(CashBankRcptPymntParam vCashBankRcptPymntParam)
        {
            string strErrorMsg = string.Empty;

            DataTable dt = null;
            APC_CashBankReceipt CashBankReceipt = new APC_CashBankReceipt();
            CashBankReceipt.OraConnection = CurrentDatabase;


            // Each range is passed as its from value followed by its to value, for dates, client
            // codes, client names and voucher numbers. The dates are converted first, so a value
            // that cannot be converted throws before the component runs.
            dt = CashBankReceipt.CashBankReceipt
              (
              user.LoginName,
              EncryptionUtility.Decrypt(user.Password),
              user.DataString,
              user.FirmNumber,
              Convert.ToDateTime(vCashBankRcptPymntParam.FromDate),//DateTime  
              Convert.ToDateTime(vCashBankRcptPymntParam.ToDate),//DateTime  
              vCashBankRcptPymntParam.FromClientCode,//string  
              vCashBankRcptPymntParam.ToClientCode,//string  
              vCashBankRcptPymntParam.FromClientName,//string  
              vCashBankRcptPymntParam.ToClientName,//string  
              vCashBankRcptPymntParam.cFromVoucherNo,//string 
              vCashBankRcptPymntParam.cToVoucherNo,//string  
              vCashBankRcptPymntParam.UDSClients,//string  
              user.FinancialYear,//string  
              user.FiredFrom,//string  
              ref strErrorMsg //string  
              );


            // When HasError flags the component's message, SendException raises it; otherwise the
            // component's table is handed back as is.
            if (ExceptionFormating.HasError(strErrorMsg)) ExceptionFormating.SendException(strErrorMsg);
            return dt;
   
        }


        /// <summary>
        /// Uses the same filters and argument order as getCashBankReceipt, but the rows come from
        /// the cash/bank payment component.
        /// </summary>
        public DataTable getCashBankPayment(CashBankRcptPymntParam vCashBankRcptPymntParam)
        {
            string strErrorMsg = string.Empty;

            DataTable dt = null;
            APC_CashBankPayment CashBankPayment = new APC_CashBankPayment();
            CashBankPayment.OraConnection = CurrentDatabase;


            dt = CashBankPayment.CashBankPayment
              (
              user.LoginName,
              EncryptionUtility.Decrypt(user.Password),
              user.DataString,
              user.FirmNumber,
              Convert.ToDateTime(vCashBankRcptPymntParam.FromDate),//DateTime  
              Convert.ToDateTime(vCashBankRcptPymntParam.ToDate),//DateTime  
              vCashBankRcptPymntParam.FromClientCode,//string  
              vCashBankRcptPymntParam.ToClientCode,//string  
              vCashBankRcptPymntParam.FromClientName,//string  
              vCashBankRcptPymntParam.ToClientName,//string  
              vCashBankRcptPymntParam.cFromVoucherNo,//string 
              vCashBankRcptPymntParam.cToVoucherNo,//string  
              vCashBankRcptPymntParam.UDSClients,//string  
              user.FinancialYear,//string  
              user.FiredFrom,//string  
              ref strErrorMsg//string  
              );
            if (ExceptionFormating.HasError(strErrorMsg)) ExceptionFormating.SendException(strErrorMsg);
            return dt;
        }


        /// <summary>
        /// Uses the journal voucher component with the same CashBankRcptPymntParam, so journal
        /// vouchers are filtered by the same client and voucher ranges as cash and bank vouchers.
        /// </summary>
        public DataTable getCashBankJournalVoucher(CashBankRcptPymntParam vCashBankRcptPymntParam)
        {

            string strErrorMsg = string.Empty;

            DataTable dt = null;
            APC_JournalVoucher JournalVoucher = new APC_JournalVoucher();
            JournalVoucher.OraConnection = CurrentDatabase;


            dt = JournalVoucher.JournalVoucher
              
              (
              user.LoginName,
              EncryptionUtility.Decrypt(user.Password),
              user.DataString,
              user.FirmNumber,
              Convert.ToDateTime(vCashBankRcptPymntParam.FromDate),//DateTime  
              Convert.ToDateTime(vCashBankRcptPymntParam.ToDate),//DateTime  
              vCashBankRcptPymntParam.FromClientCode,//string  
              vCashBankRcptPymntParam.ToClientCode,//string  
              vCashBankRcptPymntParam.FromClientName,//string  
              vCashBankRcptPymntParam.ToClientName,//string  
              vCashBankRcptPymntParam.cFromVoucherNo,//string 
              vCashBankRcptPymntParam.cToVoucherNo,//string  
              vCashBankRcptPymntParam.UDSClients,//string  
              user.FinancialYear,//string  
              user.FiredFrom,//string  
              ref strErrorMsg//string  
                );
            // Raises the component's error string when HasError flags it; otherwise the journal
            // voucher table is returned.
            if (ExceptionFormating.HasError(strErrorMsg)) ExceptionFormating.SendException(strErrorMsg);
            return dt;
        }

    }
}
