/*
 * Wraps two client-wise reports from the library: a bill summary by client or by family, and an
 * interest calculation over a date range. Both pass the user's login, decrypted password, data
 * string and firm number, together with the criteria, to a library object bound to the DALBase
 * connection.
 */
using System;
using System.Data;
using ldNSDLDLL.Class;
using System.Data.Common;
using Model.User;
using Model.MainReports.BillSummary;
using Model.Settings;
using Model.MainReports.ClientWiseDetails;
using System.Data.OleDb;
using ldNSDLDLL.Class.Reports;
using Model.Helper;
using Model;


namespace DataAccessLayer.MainReports.ClientWiseDetails
{
    public class dalBillSummary:DALBase
    {
        public dalBillSummary(modUsers user):base(user)
        {}
        
        
        public DataSet getBillSummary(Model.MainReports.ClientWiseDetails.BillSummaryParam vBillSummaryParamParam)
        {
            DataSet _DataSet = null;
            string strErr = string.Empty;
            try
            {
                ldNSDLDLL.Class.Reports.APC_ClientWiseBillSummary omsAPCClientWiseBillSummary = new ldNSDLDLL.Class.Reports.APC_ClientWiseBillSummary();
                omsAPCClientWiseBillSummary.OraConnection = base.CurrentDatabase;
                // IsClientList chooses the report type: true gives the client-wise summary, false
                // the family-wise one. The code ranges and the name ranges are passed in either
                // case.
                _DataSet = omsAPCClientWiseBillSummary.ClientWiseBillSummary(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, Convert.ToDateTime(vBillSummaryParamParam.FromDate), Convert.ToDateTime(vBillSummaryParamParam.ToDate), vBillSummaryParamParam.BranchCode, vBillSummaryParamParam.FromFamilyCode, vBillSummaryParamParam.ToFamilyCode, vBillSummaryParamParam.UDSClients, vBillSummaryParamParam.FromName, vBillSummaryParamParam.ToName, vBillSummaryParamParam.FromClientCode, vBillSummaryParamParam.ToClientCode, vBillSummaryParamParam.IsClientList?APC_ClientWiseBillSummary.BillSummaryReportType.Client:APC_ClientWiseBillSummary.BillSummaryReportType.Family,user.FiredFrom, ref strErr);
            }
            catch (Exception errLabel) { Helper.SendException(errLabel); }
            
            // If the call throws, the exception goes to Helper.SendException and _DataSet is still
            // null here.
            return _DataSet;
        }
        
    }

    public class dalInterestCalculation : DALBase
    {
        public dalInterestCalculation(modUsers user) : base(user)
        { }

        public DataTable getInterestDetails(modInterestCalculationParam vmodParam)
        {
            string strErr = string.Empty;
            DataTable _oOut = null;
            ldNSDLDLL.Class.Reports.APC_ClientWiseInterestCalculation omsAPCClientWiseInterestCalculation = new ldNSDLDLL.Class.Reports.APC_ClientWiseInterestCalculation();
            omsAPCClientWiseInterestCalculation.OraConnection = CurrentDatabase;
            // Unlike the bill summary, this report also receives the user's FinancialYear. Errors
            // arrive through strErr rather than through a try/catch in this method.
            _oOut = omsAPCClientWiseInterestCalculation.ClientWiseInterestCalculation(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, Convert.ToDateTime(vmodParam.FromDate), Convert.ToDateTime(vmodParam.ToDate), vmodParam.FromClientCode, vmodParam.ToClientCode, vmodParam.FromClientName, vmodParam.ToClientName, vmodParam.BranchCode, vmodParam.FromFamilyCode, vmodParam.ToFamilyCode, user.FinancialYear, user.FiredFrom, ref strErr);
            
            // strErr is checked only after the call has returned its table.
            if (Model.ExceptionFormating.HasError(strErr)) Model.ExceptionFormating.SendException(strErr);
            return _oOut;
        }


    }
}
