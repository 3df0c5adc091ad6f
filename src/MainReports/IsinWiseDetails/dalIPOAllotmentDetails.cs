/*
 * Fetches IPO allotment details through one report class from ldNSDLDLL. One method covers a date
 * range across all ISINs, and the other narrows the same range to a single ISIN code. Both create
 * a fresh report object on CurrentDatabase, pass the current user's login name, decrypted
 * password, DataString, firm number and FiredFrom, and check the returned status message before
 * returning the table.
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
    public class dalIPOAllotmentDetails : DALBase
    {
        public dalIPOAllotmentDetails(modUsers User) : base(User) { }

        public DataTable dalgetISINIPOAllotmentDetails(modIPOAllotmentDetailsParam modParam)
        {
            DataTable dtbl = null;
            string strResult = string.Empty;



            APC_IPOAllotmentDetails obj = new APC_IPOAllotmentDetails();
            obj.OraConnection = CurrentDatabase;

            // Only the date range and the user's firm context reach the report, so the result is
            // not limited to any ISIN.
            dtbl = obj.ISINIPOAllotmentDetails(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, Convert.ToDateTime(modParam.FromDate), Convert.ToDateTime(modParam.ToDate), user.FirmNumber, user.FiredFrom, out strResult);

            if (ExceptionFormating.HasError(strResult)) ExceptionFormating.SendException(strResult);

            return dtbl;



        }



        public DataTable dalgetIPOAllotmentDetails(modIPOAllotmentDetailsParam modParam)
        {
            DataTable dtbl = null;
            string strResult = string.Empty;



            APC_IPOAllotmentDetails obj = new APC_IPOAllotmentDetails();
            obj.OraConnection = CurrentDatabase;

            // Same call shape as the ISIN-level method, plus CISINCODE, which goes to
            // IPOAllotmentDetails instead of ISINIPOAllotmentDetails.
            dtbl = obj.IPOAllotmentDetails(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, Convert.ToDateTime(modParam.FromDate), Convert.ToDateTime(modParam.ToDate), modParam.CISINCODE, user.FirmNumber, user.FiredFrom, out strResult);

            if (ExceptionFormating.HasError(strResult)) ExceptionFormating.SendException(strResult);

            return dtbl;



        }

    }
}
