/*
 * Runs the scrip-wise holding report in two forms, both through APC_ScripWiseHolding on
 * CurrentDatabase with the current user's credentials and firm context. The short form sends a
 * single date with branch, family range and group. The full form also sends an end date, an
 * all-holding flag worked out from that date, the UDSRTA list, and name and client code ranges.
 * Both check the returned status message before returning the table.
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
    public sealed class dalIsinWiseHolding : DALBase
    {
        public dalIsinWiseHolding(modUsers oUser) : base(oUser) { }

        public DataTable getIsinDetails(IsinWiseParam vIsinWiseParam)
        {

            string strResult = string.Empty;
            DataTable dtbl = null;

            ldNSDLDLL.Class.Reports.APC_ScripWiseHolding obj = new ldNSDLDLL.Class.Reports.APC_ScripWiseHolding();
            obj.OraConnection = CurrentDatabase;
            // This overload takes FromDate only, with no end date or holding flag.
            dtbl = obj.ScripWiseHolding(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, Convert.ToDateTime(vIsinWiseParam.FromDate), vIsinWiseParam.BranchCode, vIsinWiseParam.FromFamilyCode, vIsinWiseParam.ToFamilyCode, vIsinWiseParam.GROUPCODE,user.FirmNumber,user.FiredFrom, out strResult);

            if (ExceptionFormating.HasError(strResult)) ExceptionFormating.SendException(strResult);

            return dtbl;

        }

        public DataTable getIsinWiseHolding(IsinWiseParam vIsinWiseParam)
        {
            string strResult = string.Empty;
            DataTable dtbl = null;
            bool isAllHolding = false;
            // isAllHolding is true only for a real end date. A null ToDate leaves it false,
            // DateTime.MinValue formats as "01/01/0001" and also leaves it false, and any other
            // date sets it to true.
            if (vIsinWiseParam.ToDate != null && Convert.ToDateTime(vIsinWiseParam.ToDate).ToString("dd/MM/yyyy") != "01/01/0001") isAllHolding = true;

            ldNSDLDLL.Class.Reports.APC_ScripWiseHolding obj = new ldNSDLDLL.Class.Reports.APC_ScripWiseHolding();
            obj.OraConnection = CurrentDatabase;
            // Even when ToDate is null, Convert.ToDateTime still sends DateTime.MinValue as the
            // end date; the flag computed above tells the two cases apart.
            dtbl = obj.ScripWiseHolding(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, Convert.ToDateTime(vIsinWiseParam.FromDate), Convert.ToDateTime(vIsinWiseParam.ToDate), isAllHolding, vIsinWiseParam.BranchCode, vIsinWiseParam.FromFamilyCode, vIsinWiseParam.ToFamilyCode, vIsinWiseParam.GROUPCODE, vIsinWiseParam.UDSRTA, vIsinWiseParam.FromName, vIsinWiseParam.ToName, vIsinWiseParam.FromClientCode, vIsinWiseParam.ToClientCode, user.FirmNumber, user.FiredFrom, out strResult);

            if (ExceptionFormating.HasError(strResult)) ExceptionFormating.SendException(strResult);

            return dtbl;

        }

    }
}
