/*
 * Reads data for a firm's financial reports: the distinct transaction dates held for the user's
 * firm, a client-wise ledger data set and a client details table. The two ledger methods pass the
 * user's login, decrypted password, firm and FiredFrom value, with the request's dates and client
 * filters, to an APC_ClientWiseLedger object bound to the current database connection. Each then
 * hands any error text to ExceptionFormating.
 */
#region Include Directives
using System;
using System.Data;
using Model;
using Model.Settings;
using Model.MainReports;
using Model.User;
using ldNSDLDLL.Class.Reports;
#endregion
#region dalFinancial
// CLASS START
namespace DataAccessLayer
{
public sealed class dalFinancial : DALBase
{
        #region Constructor
        public dalFinancial(modUsers oUser)
            : base(oUser)
        {
        }
        #endregion
      
        #region GetFinancialDate
        /// <summary>
        /// Queries the distinct transaction dates of the user's firm in ascending order. For branch
        /// logins the text from GetBranchQuery("Tblclmast") fills the {0} slot; otherwise the slot
        /// is empty and only the firm filter applies.
        /// </summary>
        public DataTable GetFinancialDate()
        {
            DataSet dsFinancialYear = null;
            try
            {
                System.Text.StringBuilder sbQuery = new System.Text.StringBuilder();
                sbQuery.Append(string.Format("select distinct dtrandate from tbltrandates where nfirmnumber=:nfirmnumber {0} order by dtrandate" , (user.IsBranchLogin ? GetBranchQuery("Tblclmast") : string.Empty)));
                var qsCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                // The firm number is converted to a string and bound to the :nfirmnumber marker
                // rather than written into the SQL text.
                CurrentDatabase.AddInParameter(qsCommand, "nfirmnumber", DbType.String, Convert.ToString(user.FirmNumber));
                dsFinancialYear = CurrentDatabase.ExecuteDataSet(qsCommand);
            }
            catch (Exception ex) { Helper.SendException(ex); }
            // The first table of the result holds the date rows.
            return dsFinancialYear.Tables[0];
        }
        #endregion
#region getFinancialRecord
        /// <summary>
        /// Unlike getFinancialClientDetails, this takes the financial year from the request rather
        /// than from the user. It reads errors from the object's ClientWiseLedger_ErrorMessage
        /// property instead of a ref argument.
        /// </summary>
        public DataSet getFinancialRecord(FinanceReportParam financeReportParam )
        {
            DataSet dsClientWise = null;
            APC_ClientWiseLedger objclientled = new APC_ClientWiseLedger();
            objclientled.OraConnection = CurrentDatabase;
            // For REPORTCLIENT the branch and family codes are blanked, as in the other report
            // calls. The second-to-last flag is true for every report type except REPORTFAMILY.
            dsClientWise = objclientled.ClientWiseLedger(user.LoginName
            , Model.Helper.EncryptionUtility.Decrypt(user.Password)
            , user.DataString
            , (DateTime)financeReportParam.FromDate
            , (DateTime)financeReportParam.ToDate
            , financeReportParam.EntireClient
            , financeReportParam.ReportType == ReportType.REPORTCLIENT ? string.Empty : financeReportParam.BranchCode
            , financeReportParam.ReportType == ReportType.REPORTCLIENT ? string.Empty : financeReportParam.FromFamilyCode
            , financeReportParam.ReportType == ReportType.REPORTCLIENT ? string.Empty : financeReportParam.ToFamilyCode
            ,(financeReportParam.GroupCode)
            , (financeReportParam.UDSClients)
            , financeReportParam.FromName
            ,financeReportParam.ToName
            , financeReportParam.FromClientCode
            , financeReportParam.ToClientCode
            ,user.FirmNumber
            ,financeReportParam.SortOrder
            , financeReportParam.FinancialYear
            ,user.FiredFrom
            , financeReportParam.IsScreen
            ,financeReportParam.ScreenClientCode
            ,financeReportParam.ReportType!=ReportType.REPORTFAMILY
            ,financeReportParam.PrintSysAccount);

        if (ExceptionFormating.HasError(objclientled.ClientWiseLedger_ErrorMessage)) ExceptionFormating.SendException(objclientled.ClientWiseLedger_ErrorMessage);
        
            return dsClientWise;
        }
        #endregion
        #region getFinancialClientDetails
        public DataTable getFinancialClientDetails(FinanceReportParam financeReportParam)
        {
            string vErrorMessage=string.Empty;
            DataTable dtClientDetails=null;
            APC_ClientWiseLedger objclientled = new APC_ClientWiseLedger();
            objclientled.OraConnection = CurrentDatabase;
            // Here the last flag is true only for REPORTCLIENT, so a family report passes false to
            // both methods, while a branch report passes true to getFinancialRecord and false
            // here. The error text comes back through vErrorMessage by reference.
            dtClientDetails = objclientled.ClientDetails(user.LoginName
            , Model.Helper.EncryptionUtility.Decrypt(user.Password)
            , user.DataString
            , (DateTime)financeReportParam.FromDate
            , (DateTime)financeReportParam.ToDate
            , financeReportParam.ReportType == ReportType.REPORTCLIENT ? string.Empty : financeReportParam.BranchCode
            , financeReportParam.ReportType == ReportType.REPORTCLIENT ? string.Empty : financeReportParam.FromFamilyCode
            , financeReportParam.ReportType == ReportType.REPORTCLIENT ? string.Empty : financeReportParam.ToFamilyCode
            , financeReportParam.GroupCode
            , user.FirmNumber
            , user.FinancialYear
            ,user.FiredFrom
            ,financeReportParam.ReportType == ReportType.REPORTCLIENT
            ,ref vErrorMessage);

        if (ExceptionFormating.HasError(vErrorMessage)) ExceptionFormating.SendException(vErrorMessage);
            return dtClientDetails;
        }
        #endregion
}
//CLASS END HERE
}
#endregion
