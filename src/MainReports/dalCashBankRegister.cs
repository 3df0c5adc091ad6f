/*
 * Returns the cash/bank register for one account and branch over a from/to range as a DataTable
 * from APC_CashBankRegister, which is pointed at CurrentDatabase. It uses the user's credentials,
 * data string, firm number, financial year and FiredFrom value, and any error string is passed to
 * ExceptionFormating.SendException.
 */
using System;
using ldNSDLDLL.Class.Reports;
using System.Data;
using Model;
using Model.MainReports;
using Model.Helper;
using Model.Settings;
namespace DataAccessLayer.MainReports
{
    public class dalCashBankRegister : DALBase
    {
        public dalCashBankRegister(Model.User.modUsers modUsers)
            : base(modUsers)
        {
        }

        ///<summary>
        /// Method getCashBankRegister .
        /// </summary>
        /// <param name="vParam">Instance of modCashBankRegisterParam</param>
        /// <returns>data table </returns>
        public DataTable getCashBankRegister(modCashBankRegisterParam vParam)
        {
            DataTable _dtResult = null;
            string cResult = string.Empty;
            APC_CashBankRegister _apcCashBankRegister = new APC_CashBankRegister();
            _apcCashBankRegister.OraConnection = this.CurrentDatabase;
            // The order is account code, then branch code, then the user's financial year; both
            // dates are converted from the parameter object with Convert.ToDateTime.
            _dtResult = _apcCashBankRegister.CashBankRegister(this.user.LoginName, EncryptionUtility.Decrypt(this.user.Password),
                                                    this.user.DataString, this.user.FirmNumber, Convert.ToDateTime(vParam.FromDate),
                                                    Convert.ToDateTime(vParam.ToDate),
                                                    vParam.CACCOUNTCODE, vParam.BranchCode, 
                                                    this.user.FinancialYear, this.user.FiredFrom, out cResult);
          
            if (ExceptionFormating.HasError(cResult)) ExceptionFormating.SendException(cResult);
            return _dtResult;
        }
    }
}
