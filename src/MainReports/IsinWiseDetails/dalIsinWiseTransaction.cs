/*
 * Runs the scrip-wise transaction report in two forms, both through APC_ScripWiseTransaction on
 * CurrentDatabase with the current user's login name, decrypted password, DataString, firm number
 * and FiredFrom. The short form filters by date range, branch, family range and group. The full
 * form adds the UDSRTA list, name and client code ranges, and the IsAllHolding flag. Each method
 * checks the returned status message before returning the table.
 */
using System;
using System.Data;
using System.Data.Common;
using Oracle.ManagedDataAccess.Client;
using DataAccessLayer;
using Model;
using Model.Helper;
using Model.User;
using Model.MainReports.IsinWiseDetails;
using ldNSDLDLL.Class.Reports;
using ldNSDLDLL.Class.Utility;

namespace DataAccessLayer.MainReports.IsinWiseDetails
{
    public sealed class dalIsinWiseTransaction : DALBase
    {
        public dalIsinWiseTransaction(modUsers oUser) : base(oUser) { }

        public DataTable getIsinForTransaction(IsinWiseParam vIsinWiseParam)
        {

            string strResult = string.Empty;
            DataTable dtbl = null;

            ldNSDLDLL.Class.Reports.APC_ScripWiseTransaction obj = new ldNSDLDLL.Class.Reports.APC_ScripWiseTransaction();
            obj.OraConnection = CurrentDatabase;
            // Null dates reach the report as DateTime.MinValue through Convert.ToDateTime.
            dtbl = obj.ScripWiseTransaction(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, Convert.ToDateTime(vIsinWiseParam.FromDate), Convert.ToDateTime(vIsinWiseParam.ToDate), vIsinWiseParam.BranchCode, vIsinWiseParam.FromFamilyCode, vIsinWiseParam.ToFamilyCode, vIsinWiseParam.GROUPCODE, user.FirmNumber, user.FiredFrom, out strResult);

            if (ExceptionFormating.HasError(strResult)) ExceptionFormating.SendException(strResult);

            return dtbl;

        }

        public DataTable getIsinWiseTransaction(IsinWiseParam vIsinWiseParam)
        {

            string strResult = string.Empty;
            DataTable dtbl = null;


            ldNSDLDLL.Class.Reports.APC_ScripWiseTransaction obj = new ldNSDLDLL.Class.Reports.APC_ScripWiseTransaction();
            obj.OraConnection = CurrentDatabase;
            // IsAllHolding is taken from the parameter as given, unlike the holding report, which
            // works it out from ToDate. It sits after the client code range in this overload's
            // argument order.
            dtbl = obj.ScripWiseTransaction(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, Convert.ToDateTime(vIsinWiseParam.FromDate), Convert.ToDateTime(vIsinWiseParam.ToDate), vIsinWiseParam.BranchCode, vIsinWiseParam.FromFamilyCode, vIsinWiseParam.ToFamilyCode, vIsinWiseParam.GROUPCODE, vIsinWiseParam.UDSRTA, vIsinWiseParam.FromName, vIsinWiseParam.ToName, vIsinWiseParam.FromClientCode, vIsinWiseParam.ToClientCode, vIsinWiseParam.IsAllHolding, user.FirmNumber, user.FiredFrom, out strResult);

            // With no try block, exceptions from the report call or from SendException go to the
            // caller.
            if (ExceptionFormating.HasError(strResult)) ExceptionFormating.SendException(strResult);

            return dtbl;
        }

    }
}
