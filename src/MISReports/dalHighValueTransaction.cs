/*
 * Produces the high value transactions report through APC_HighValueTransactions for a date range,
 * instruction type, client name range and UDS clients. The report type decides the two code-range
 * arguments: a Normal report passes BranchCode in both, and any other type passes FromClientCode
 * and ToClientCode. Errors in the library's out message go to ExceptionFormating.SendException.
 * The table is returned as is and may be null or empty.
 */
#region Import

using System;
using System.Data.Common;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Security.Cryptography;
using System.Net.Mail;

using Model;
using Model.Settings;
using Model.Helper;
using Model.User;
using Model.MISReports;

#endregion

namespace DataAccessLayer.MISReports
{
    /// <summary>
    /// This class used to generate HighValueTransactions report.
    /// </summary>
    public class dalHighValueTransaction : DALBase
    {
        #region Constructor
        /// <summary>
        /// The user passed in becomes the DALBase user whose credentials and firm the report call
        /// sends.
        /// </summary>
        public dalHighValueTransaction(Model.User.modUsers _CurrentUser)
            : base(_CurrentUser)
        {
        }
        #endregion

        /// <summary>
        /// This method is used to execute HighValueTransactions report.
        /// </summary>
        /// <param name="_modHighValueTxnCriteria"></param>
        /// <returns></returns>
        public DataTable getHighValueTxnReport(modHighValueTxnCriteria _modHighValueTxnCriteria)
        {

            // The table starts as null, and one of the two calls below always assigns it.
            DataTable dtable = null;
            string Result = string.Empty;

            ldNSDLDLL.Class.Reports.MIS.APC_HighValueTransactions objHighValueTransaction = new ldNSDLDLL.Class.Reports.MIS.APC_HighValueTransactions();
            objHighValueTransaction.OraConnection = CurrentDatabase;
            // The two calls differ only in the tenth and eleventh arguments. The dates,
            // instruction type, client names, UDSClients and FiredFrom are the same for both
            // report types.
            if(_modHighValueTxnCriteria.ReportType == Model.Settings.ReportType.Normal)
                dtable = objHighValueTransaction.HighValueTransactions(user.LoginName,
                                                                   EncryptionUtility.Decrypt(user.Password),
                                                                   user.DataString,
                                                                   user.FirmNumber,
                                                                   Convert.ToDateTime(_modHighValueTxnCriteria.FromDate),
                                                                   Convert.ToDateTime(_modHighValueTxnCriteria.ToDate),
                                                                   _modHighValueTxnCriteria.InstructionType,
                                                                   _modHighValueTxnCriteria.FromClientName,
                                                                   _modHighValueTxnCriteria.ToClientName,
                                                                   _modHighValueTxnCriteria.BranchCode,
                                                                   _modHighValueTxnCriteria.BranchCode,
                                                                   _modHighValueTxnCriteria.UDSClients,
                                                                   user.FiredFrom,
                                                                   out Result);
            else
                dtable = objHighValueTransaction.HighValueTransactions(user.LoginName,
                                                                   EncryptionUtility.Decrypt(user.Password),
                                                                   user.DataString,
                                                                   user.FirmNumber,
                                                                   Convert.ToDateTime(_modHighValueTxnCriteria.FromDate),
                                                                   Convert.ToDateTime(_modHighValueTxnCriteria.ToDate),
                                                                   _modHighValueTxnCriteria.InstructionType,
                                                                   _modHighValueTxnCriteria.FromClientName,
                                                                   _modHighValueTxnCriteria.ToClientName,
                                                                   _modHighValueTxnCriteria.FromClientCode,
                                                                   _modHighValueTxnCriteria.ToClientCode,
                                                                   _modHighValueTxnCriteria.UDSClients,
                                                                   user.FiredFrom,
                                                                   out Result);
            
            // The table is not checked for rows, so an empty result reaches the caller without a
            // Records Not Found report.
            if (ExceptionFormating.HasError(Result))
                ExceptionFormating.SendException(Result);
            return dtable;
        
        }




    }
}
