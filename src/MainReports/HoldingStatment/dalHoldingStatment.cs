/*
 * Fills the branch-wise and family-wise holding summaries by handing report filters to two report
 * classes from ldNSDLDLL. Each method creates its report object, points it at this class's
 * CurrentDatabase, and passes the login name, decrypted password, DataString, firm number and
 * FiredFrom of the current user. Each method then checks the returned status message with
 * ExceptionFormating. Everything runs inside a try block whose catch passes exceptions to
 * Helper.SendException, so the returned table stays null when the report call does not complete.
 */
using System;
using System.Data;
using System.Data.Common;
using Oracle.ManagedDataAccess.Client;
using DataAccessLayer;
using Model;
using Model.Helper;
using Model.User;
using Model.MainReports;
using Model.MainReports.HoldingStatment;
using ldNSDLDLL.Class.Reports;
using ldNSDLDLL.Class.Utility;
namespace DataAccessLayer.MainReports.HoldingStatment
{
    public class dalHoldingStatment : DALBase
    {
        public dalHoldingStatment(modUsers user) : base(user) { }
        
        public DataTable getBranchWiseHolding(HoldingStatementParam vHoldingStatementParam)
        {

            DataTable dtbl = null;
            string strResult = string.Empty;
            try
            {
                APC_BranchWiseHoldingSummary objDematDetailsFlat = new APC_BranchWiseHoldingSummary();
                objDematDetailsFlat.OraConnection = CurrentDatabase;
                // The holding flag is true whenever ToDate is not null, while Convert.ToDateTime
                // turns a null ToDate into DateTime.MinValue. BranchCode and the ToClientCode
                // upper bound are passed together with the UDS client list and the name range.
                dtbl = objDematDetailsFlat.BranchWiseHoldingSummary(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, Convert.ToDateTime(vHoldingStatementParam.FromDate), Convert.ToDateTime(vHoldingStatementParam.ToDate), vHoldingStatementParam.ToDate != null ? true : false, vHoldingStatementParam.BranchCode, vHoldingStatementParam.ToClientCode, vHoldingStatementParam.UDSClients, vHoldingStatementParam.FromName, vHoldingStatementParam.ToName, user.FirmNumber, user.FiredFrom, out strResult);
                if (ExceptionFormating.HasError(strResult)) ExceptionFormating.SendException(strResult);
            }
            catch (Exception ex)
            {
                // Anything thrown inside the try lands here, including what the status-message
                // check raises. If this call returns, the method returns dtbl, which is still null
                // when the report call failed.
                Helper.SendException(ex);
            }
            return dtbl;
        }
        public DataTable getFamilyWiseHolding(HoldingStatementParam vHoldingStatementParam)
        {
            DataTable dtbl = null;
            string strResult = string.Empty;
            try
            {
                APC_FamilyWiseHoldingSummary obj = new APC_FamilyWiseHoldingSummary();
                obj.OraConnection = CurrentDatabase;
                // The family summary takes a family code range and a family name range, with
                // BranchCode following them. The flag is derived from ToDate in the same way as in
                // the branch summary.
                dtbl = obj.FamilyWiseHoldingSummary(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, Convert.ToDateTime(vHoldingStatementParam.FromDate), Convert.ToDateTime(vHoldingStatementParam.ToDate), vHoldingStatementParam.ToDate != null ? true : false, vHoldingStatementParam.FromFamilyCode, vHoldingStatementParam.ToFamilyCode, vHoldingStatementParam.UDSClients, vHoldingStatementParam.FromFamilyName, vHoldingStatementParam.ToFamilyName,vHoldingStatementParam.BranchCode, user.FirmNumber, user.FiredFrom, out strResult);
                if (ExceptionFormating.HasError(strResult)) ExceptionFormating.SendException(strResult);
            }
            catch (Exception ex)
            {
                // Handled the same way as the branch summary: dtbl is still null if the report
                // call never assigned it.
                Helper.SendException(ex);
            }
            return dtbl;
        }
        
    }
}
