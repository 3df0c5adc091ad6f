/*
 * Serves the bank reconciliation screen. getBankCashAccName lists the firm's cash and bank ledger
 * accounts for selection, and getBankRecoDetails passes the chosen bank code and from-date to
 * APC_BankReconciliation, which is pointed at CurrentDatabase. That method returns the resulting
 * DataSet after its error string is checked.
 */
using System;
using System.Text;
using System.Data;
using ldNSDLDLL.Class.Reports;
using Model.Helper;
using Model.Settings;
using Model.MainReports;
using Oracle.ManagedDataAccess.Client;
using Model;
using System.Data.Common;

namespace DataAccessLayer.MainReports
{
    ///<summary>
    /// Class dalBankReconciliation
    /// </summary>
    public class dalBankReconciliation : DALBase
    {
        public dalBankReconciliation(Model.User.modUsers oUser)
            : base(oUser)
        {
        }

        ///<summary>
        /// Method getBankCashAccName .
        /// </summary>
        /// <returns>data table </returns>
        public DataTable getBankCashAccName()
        {
            DataSet oDataSet = null;                      
            System.Text.StringBuilder rSQ = new System.Text.StringBuilder();

            // DISTINCT gives each code and name pair once. Only accounts in the CASHACCTS or
            // BANKACCTS groups of the user's firm are listed, sorted by code.
            rSQ.AppendFormat(" SELECT DISTINCT T.CACCOUNTCODE, T.CACCOUNTNAME ");
            rSQ.AppendFormat(" FROM tblgeneralacct T ");
            rSQ.AppendFormat(" WHERE t.nfirmnumber = {0} ", this.user.FirmNumber);
            rSQ.AppendFormat(" and T.CGROUPCODE IN ('CASHACCTS', 'BANKACCTS') ");
            rSQ.AppendFormat(" order by T.CACCOUNTCODE ");

            DbCommand oCommand = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(rSQ));
            oDataSet = this.CurrentDatabase.ExecuteDataSet(oCommand);
            return oDataSet.Tables[0];
        }
        
        ///<summary>
        /// Method getBankRecoDetails .
        /// </summary>
        /// <param name="vmodBankReconciliationparam">Instance of modBankReconciliationparam</param>
        /// <returns>data table </returns>
        public DataSet getBankRecoDetails(modBankReconciliationparam vmodBankReconciliationparam)
        {
            DataTable  oTable = new DataTable();
            DataSet oDs = null;
            string cResult = string.Empty;
            APC_BankReconciliation oBankReconciliation = new APC_BankReconciliation();
            oBankReconciliation.OraConnection = this.CurrentDatabase;
            // Only the from-date is passed, along with the bank code and the user's financial
            // year; the parameter's other values are not used here.
            oDs = oBankReconciliation.BankReconciliation(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, vmodBankReconciliationparam.BankCode,Convert.ToDateTime(vmodBankReconciliationparam.FromDate), user.FinancialYear, user.FiredFrom, out cResult);

            // Error text from the call goes to ExceptionFormating.SendException before the DataSet
            // is returned.
            if (ExceptionFormating.HasError(cResult)) ExceptionFormating.SendException(cResult);
            return oDs;
        }
    }
}
