/*
 * Fetches the combined bill data set for a report request. It passes the logged-in user's
 * credentials, firm and financial year, plus the request's dates and client filters, to an
 * APC_ClientCombinedBill object bound to the current database connection. Any error text the
 * object reports goes to ExceptionFormating before the data set is returned.
 */
#region Include Directives
using System;
using System.Data;

using Model;
using Model.MainReports;
using Model.Settings;
using Model.User;
using ldNSDLDLL.Class.Reports;
using ldNSDLDLL.Class.Utility;

#endregion
#region dalCombinedBill
// CLASS START
namespace DataAccessLayer.MainReports
{
public class dalCombinedBill : DALBase
{
        #region Constructor
        public dalCombinedBill(modUsers oUser)
            : base(oUser)
        {
        }
        #endregion

        #region getCombinedBillRecord
        /// <summary>
        /// The report type shapes several arguments: for REPORTCLIENT the branch and family codes
        /// are sent as empty strings, and PERIODIC is sent as the string form of PASSBOOK. Every
        /// other type is sent as its own string form.
        /// </summary>
        public DataSet getCombinedBillRecord(ReportBase vCombinedBillParam)
        {
            // The report call writes any error text here through its ref parameter, and the text
            // is checked once the call returns.
            string vErrorMessage=string.Empty;
          

           // This empty set is replaced by whatever the report call returns.
           DataSet dsCombinedBill= new DataSet();
        
               APC_ClientCombinedBill objBill = new APC_ClientCombinedBill();
               objBill.OraConnection = CurrentDatabase;
               // FromDate and ToDate are cast straight to DateTime, so both must hold dates before
               // the call. The bounce-email dates are sent only when IsBounceEmail is set;
               // otherwise DateTime.MinValue goes in both places.
               dsCombinedBill = objBill.ClientCombinedBill(user.LoginName
                   , Model.Helper.EncryptionUtility.Decrypt(user.Password)
                   , user.DataString
                   , user.FirmNumber
                   , (DateTime)vCombinedBillParam.FromDate
                   , (DateTime)vCombinedBillParam.ToDate
                   , user.FinancialYear
                   , vCombinedBillParam.EntireClient
                   
                   , vCombinedBillParam.ReportType==ReportType.REPORTCLIENT ? string.Empty : vCombinedBillParam.BranchCode
                   , vCombinedBillParam.ReportType == ReportType.REPORTCLIENT ? string.Empty : vCombinedBillParam.FromFamilyCode
                   , vCombinedBillParam.ReportType == ReportType.REPORTCLIENT ? string.Empty : vCombinedBillParam.ToFamilyCode
                   , vCombinedBillParam.GROUPCODE
                   , vCombinedBillParam.UDSClients
                   ,vCombinedBillParam.FromName
                   ,vCombinedBillParam.ToName
                   , vCombinedBillParam.FromClientCode
                   , vCombinedBillParam.ToClientCode
                   , vCombinedBillParam.ReportType == ReportType.PERIODIC ? Convert.ToString(ReportType.PASSBOOK) : Convert.ToString(vCombinedBillParam.ReportType)
                   , user.FiredFrom
                   , vCombinedBillParam.IsBounceEmail
                   , vCombinedBillParam.IsBounceEmail ? Convert.ToDateTime(vCombinedBillParam.BounceEmailFromDate) : DateTime.MinValue
                   , vCombinedBillParam.IsBounceEmail ? Convert.ToDateTime(vCombinedBillParam.BounceEmailToDate) : DateTime.MinValue,
                   ref vErrorMessage);

               if (ExceptionFormating.HasError(vErrorMessage)) ExceptionFormating.SendException(vErrorMessage);
            

            
            return dsCombinedBill;
        }
        #endregion
}
//CLASS END HERE
}
#endregion
