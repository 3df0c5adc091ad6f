/*
 * Returns the balance sheet for a date range as a DataTable from APC_BalanceSheet, which is
 * pointed at CurrentDatabase. It uses the user's login name, decrypted password, data string, firm
 * number, financial year and FiredFrom value.
 */
using System;
using System.Data;
using ldNSDLDLL.Class.Reports;
using Model.Helper;
using Model.User;
using Model.Settings;
using Model.MainReports;
using Model;

namespace DataAccessLayer.MainReports
{
    #region Class - dalBalanceSheet
    public sealed class dalBalanceSheet : DALBase
    {
        public dalBalanceSheet(modUsers oUser)
            : base(oUser)
        {
        }

        ///<summary>
        /// Method to get BalanceSheet Details
        /// </summary>
        /// <param name="dFromDate">From date</param>
        /// <param name="dEndDate">End Date</param>
        /// <param name="cResult">out cResult</param>
        ///<returns>data table</returns>
        public DataTable getBalanceSheet(DateTime dFromDate, DateTime dEndDate,out string cResult)
        {
            // The out parameter is cleared first and then overwritten by the report call's own out
            // result.
            cResult = string.Empty;
            DataTable _dtResult = null;
            APC_BalanceSheet objBalanceSheet = new APC_BalanceSheet();
            objBalanceSheet.OraConnection = CurrentDatabase;
            _dtResult = objBalanceSheet.BalanceSheet(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString,
                                                     user.FirmNumber, dFromDate, dEndDate, user.FinancialYear, user.FiredFrom, out cResult);
            // Any error text is passed to SendException, and the same text is also handed back to
            // the caller through cResult.
            if (ExceptionFormating.HasError(cResult)) ExceptionFormating.SendException(cResult);
            return _dtResult;
        }
    }
    #endregion
}
