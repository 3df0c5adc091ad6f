/*
 * Produces bill summary reports by passing the user's login, decrypted password, data string, firm
 * number and the criteria to library report classes. It also lists the bill dates whose
 * transaction periods fall inside a range. dalBillSummaryDetails picks one of three report classes
 * by report name, and dalSchemeWiseBillSummary wraps the fee-code-wise report. Each library call
 * runs on the DALBase connection and reports problems through a strErr string, which is checked
 * after the call.
 */
using System;
using System.Data;
using ldNSDLDLL.Class;
using System.Data.Common;
using Model.User;
using Model.MainReports.BillSummary;
using Model.Settings;
using Oracle.ManagedDataAccess.Client;
using ldNSDLDLL;
using Model;
using Model.Helper;

namespace DataAccessLayer.MainReports.BillSummary
{
    public class dalBillSummaryDetails:DALBase
    {
        public dalBillSummaryDetails(Model.User.modUsers _CurrentUser):base(_CurrentUser)
        {        
        }

        public DataTable getBillSummary(Model.MainReports.BillSummary.modBillSummaryCriteria _modBillSummaryCriteria)
        {
            // result starts as an empty table. A report name matching none of the three branches
            // therefore falls through with zero rows and is reported as Records Not Found below.
            DataTable result = new DataTable();
            string strErr = string.Empty;
            if (_modBillSummaryCriteria.ReportNameProp == Model.Settings.ReportName.BS_BillSummaryBranchWise)
            {
                ldNSDLDLL.Class.Reports.APC_BillSummaryBranchWise omsAPCBillSummaryBranchWise = new ldNSDLDLL.Class.Reports.APC_BillSummaryBranchWise();
                // Each report object must be given CurrentDatabase before its report method runs.
                omsAPCBillSummaryBranchWise.OraConnection = base.CurrentDatabase;
                result = omsAPCBillSummaryBranchWise.BillSummaryBranchWise(this.user.LoginName, Model.Helper.EncryptionUtility.Decrypt(this.user.Password), this.user.DataString, this.user.FirmNumber, Convert.ToDateTime(_modBillSummaryCriteria.FromDate), Convert.ToDateTime(_modBillSummaryCriteria.ToDate), _modBillSummaryCriteria.FromClientCode, _modBillSummaryCriteria.ToClientCode, _modBillSummaryCriteria.FromClientName, _modBillSummaryCriteria.ToClientName, _modBillSummaryCriteria.UDSClients,user.FiredFrom, ref strErr);
            }
            else if (_modBillSummaryCriteria.ReportNameProp == Model.Settings.ReportName.BS_BillSummaryFamilyWise)
            {
                ldNSDLDLL.Class.Reports.APC_BillSummaryFamilyWise omsAPCBillSummaryFamilyWise = new ldNSDLDLL.Class.Reports.APC_BillSummaryFamilyWise();
                omsAPCBillSummaryFamilyWise.OraConnection = base.CurrentDatabase;
                result = omsAPCBillSummaryFamilyWise.BillSummaryFamilyWise(this.user.LoginName, Model.Helper.EncryptionUtility.Decrypt(this.user.Password), this.user.DataString, this.user.FirmNumber, Convert.ToDateTime(_modBillSummaryCriteria.FromDate), Convert.ToDateTime(_modBillSummaryCriteria.ToDate), _modBillSummaryCriteria.FromClientCode, _modBillSummaryCriteria.ToClientCode, _modBillSummaryCriteria.FromClientName, _modBillSummaryCriteria.ToClientName, _modBillSummaryCriteria.UDSClients, user.FiredFrom, ref strErr);
            }
            else if (_modBillSummaryCriteria.ReportNameProp == Model.Settings.ReportName.BS_BillSummaryClientWise)
            {
                ldNSDLDLL.Class.Reports.APC_BillSummaryClientWise omsAPCBillSummaryClientWise = new ldNSDLDLL.Class.Reports.APC_BillSummaryClientWise();
                omsAPCBillSummaryClientWise.OraConnection = base.CurrentDatabase;
                // The client-wise report differs from the other two. Instead of client code and
                // name ranges and UDSClients, it takes IsBillDate, a single BillDate and
                // BranchCode, plus UnBilledClient.
                result = omsAPCBillSummaryClientWise.BillSummaryClientWise(this.user.LoginName, Model.Helper.EncryptionUtility.Decrypt(this.user.Password), this.user.DataString, this.user.FirmNumber, _modBillSummaryCriteria.IsBillDate, Convert.ToDateTime(_modBillSummaryCriteria.BillDate), Convert.ToDateTime(_modBillSummaryCriteria.FromDate), Convert.ToDateTime(_modBillSummaryCriteria.ToDate), _modBillSummaryCriteria.BranchCode, _modBillSummaryCriteria.UnBilledClient, user.FiredFrom, ref strErr);
            }
            // A null or empty result is reported before strErr is examined.
            if (result == null || result.Rows.Count == 0) Model.ExceptionFormating.SendException("Records Not Found");
            
            if (Model.ExceptionFormating.HasError(strErr)) { Model.ExceptionFormating.SendException(strErr); }
            return result;
        }


        public DataTable getBillDates(DateTime StartDate,DateTime EndDate)
        {
            System.Data.DataSet oDataSet = null;

            string RecordsQry = string.Empty;
            // Returns each bill date once, in ascending order, for bills whose whole transaction
            // period lies between StartDate and EndDate. The two dates are passed to to_date as
            // dd-MMM-yyyy text, built with the current culture's month abbreviations.
            RecordsQry = string.Format(@"SELECT DISTINCT(BILL.DBILLDATE)  FROM tblbillsummary BILL
                                       WHERE BILL.NFIRMNUMBER = {0} AND  BILL.DSTARTTRANSACTIONDATE >= to_date('{1:dd-MMM-yyyy}') 
                                       AND BILL.DENDTRANSACTIONDATE <= to_date('{2:dd-MMM-yyyy}')
                                       ORDER BY BILL.DBILLDATE ASC", this.user.FirmNumber, StartDate,EndDate);
            System.Data.Common.DbCommand oDbCommand = CurrentDatabase.GetSqlStringCommand(RecordsQry);

            oDataSet = CurrentDatabase.ExecuteDataSet(oDbCommand);
            // The query always yields a table, which is empty when no bill matches.
            return oDataSet.Tables[0];
        }
    }

    public class dalSchemeWiseBillSummary:DALBase
    {
        public dalSchemeWiseBillSummary(Model.User.modUsers _CurrentUser):base(_CurrentUser)
        { }

        public DataTable GetSchemeWiseBillSummary(Model.MainReports.BillSummary.SchemeWiseBillSummaryParam _SchemeWiseBillSummaryParam)
        {

            DataTable _DataSet = null;
            string strErr = string.Empty;
            ldNSDLDLL.Class.Reports.APC_BillSummaryFeesCodeWise omsAPCBillSummaryFeesCodeWise = new ldNSDLDLL.Class.Reports.APC_BillSummaryFeesCodeWise();
            omsAPCBillSummaryFeesCodeWise.OraConnection = CurrentDatabase;
            // DBILLDATE is passed through as given, while FromDate and ToDate go through
            // Convert.ToDateTime. CFEESCODE is passed on unchanged.
            _DataSet = omsAPCBillSummaryFeesCodeWise.BillSummaryFeesCodeWise(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, _SchemeWiseBillSummaryParam.ISBILLDATE, _SchemeWiseBillSummaryParam.DBILLDATE, Convert.ToDateTime(_SchemeWiseBillSummaryParam.FromDate), Convert.ToDateTime(_SchemeWiseBillSummaryParam.ToDate), _SchemeWiseBillSummaryParam.CFEESCODE,user.FiredFrom, ref strErr);
                        
            if (Model.ExceptionFormating.HasError(strErr)) Model.ExceptionFormating.SendException(strErr);
            return _DataSet;
        }

    }
}
