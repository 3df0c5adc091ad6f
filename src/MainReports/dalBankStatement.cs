/*
 * Returns the statement of one account over a start/end date range as a DataTable from
 * APC_BankStatement, which is pointed at CurrentDatabase. It uses the user's credentials, data
 * string, firm number and FiredFrom value, and any error string is passed to
 * ExceptionFormating.SendException.
 */
using System;
using System.Data;
using System.Data.Common;
using Model;
using Model.MainReports;
using ldNSDLDLL.Class.Reports;
using Model.Helper;
using Model.Settings;
using Oracle.ManagedDataAccess.Client;
namespace DataAccessLayer.MainReports
{
    ///<summary>
    /// Class dalBankStatement
    /// </summary>
    public class dalBankStatement : DALBase
    {
        public dalBankStatement(Model.User.modUsers modUsers)
            : base(modUsers)
        {
        }

        ///<summary>
        /// Method getBankStatement .
        /// </summary>
        /// <param name="vmodBankStatement">Instance of modBankStatement</param>
        /// <returns>data table </returns>
        public DataTable getBankStatement(modBankStatement vmodBankStatement)
        {
            DataTable oDS = null;
            string cResult = string.Empty;
            APC_BankStatement _apcBankStatement = new APC_BankStatement();
            _apcBankStatement.OraConnection = this.CurrentDatabase;

            // The account code is passed after the two dates, which are converted from DSTARTDATE
            // and DENDDATE. The password is decrypted before the call.
            oDS = _apcBankStatement.BankStatement(this.user.LoginName, EncryptionUtility.Decrypt(this.user.Password),
                                                    this.user.DataString, this.user.FirmNumber, Convert.ToDateTime(vmodBankStatement.DSTARTDATE),
                                                    Convert.ToDateTime(vmodBankStatement.DENDDATE),
                                                    vmodBankStatement.CACCOUNTCODE, this.user.FiredFrom, out cResult);     

            if (ExceptionFormating.HasError(cResult)) ExceptionFormating.SendException(cResult);
            return oDS;
        }
    }
}
