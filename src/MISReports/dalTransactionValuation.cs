/*
 * Fetches the transaction valuation report, filtering transactions by quantity or valuation,
 * debit/credit side and a minimum amount or quantity. The filter also covers a date range and
 * client code, name, UDS and branch criteria. A report object on the current database connection
 * does the work with the user's credentials and firm. Returned error text is raised through the
 * exception formatter, and thrown exceptions go to Helper.SendException, in which case null is
 * returned.
 */
using System;
using ldNSDLDLL.Class.Reports.MIS;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Helper;
using Model.User;

namespace DataAccessLayer.MISReports
{
    public class dalTransactionValuation : DALBase
    {
        public dalTransactionValuation(modUsers user)
            : base(user)
        {

        }


        /// <summary>
        /// Description :    To Get Transcaton Valuation
        /// </summary>

        public DataTable getTransactionValuation(Model.MISReports.TransactionValuationParam vTransactionValuationParam)
        {
            DataTable objDT = null;
            string strError = string.Empty;


            try
            {
                APC_TransactionValuation oRPT = new APC_TransactionValuation();
                oRPT.OraConnection = CurrentDatabase;

                // The threshold NGreaterAmount_Qty is cast explicitly to decimal. Whether it is
                // compared as an amount or a quantity depends on CQtyOrValuation, which goes in
                // first.
                objDT = oRPT.TransactionValuation(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString,
                    user.FirmNumber, vTransactionValuationParam.CQtyOrValuation, vTransactionValuationParam.CDrCr,
                    (decimal)vTransactionValuationParam.NGreaterAmount_Qty, Convert.ToDateTime(vTransactionValuationParam.FromDate),
                    Convert.ToDateTime(vTransactionValuationParam.ToDate), vTransactionValuationParam.FromClientCode, vTransactionValuationParam.ToClientCode,
                    vTransactionValuationParam.FromName, vTransactionValuationParam.ToName, vTransactionValuationParam.UDSClients,
                    vTransactionValuationParam.BranchCode, user.FiredFrom, ref strError);
                if (Model.ExceptionFormating.HasError(strError))
                    Model.ExceptionFormating.SendException(strError);

            }
            catch (Exception exp)
            {
                 Helper.SendException(exp);
            }
            return objDT;
        }
    }
}
