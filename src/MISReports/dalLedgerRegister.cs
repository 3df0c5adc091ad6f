/*
 * Returns ledger register entries through APC_LedgerRegister. They are filtered by date range,
 * client code and name ranges, UDS clients, branch and voucher type, and scoped by the user's firm
 * and financial year. The whole call sits in a try block, so both the library's reported error and
 * any exception thrown along the way reach a SendException helper. The method returns whatever
 * table the library produced.
 */
using System;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using Model;
using Model.Settings;
using Model.Helper;
using Model.User;
using Model.MISReports;

namespace DataAccessLayer.MISReports
{
    /// <summary>
    /// This class used to generate Ledger register data.
    /// </summary>
    public class dalLedgerRegister : DALBase
    {
        public dalLedgerRegister(Model.User.modUsers user)
            : base(user)
        {

        }

        /// <summary>
        /// This method is used to execute Ledger register.
        /// </summary>
        /// <param name="vLedgerRegisterParam"></param>
        /// <returns></returns>
        public DataTable getLedgerRegister(LedgerRegisterParam vLedgerRegisterParam)
        {
            // The table starts as null and stays null if anything fails before the library
            // returns.
            DataTable DtLedgerRegister = null;
            string Message = string.Empty;
            try
            {

                ldNSDLDLL.Class.Reports.MIS.APC_LedgerRegister objBAL = new ldNSDLDLL.Class.Reports.MIS.APC_LedgerRegister();
                objBAL.OraConnection = CurrentDatabase;
                // NVOUCHERTYPE and the code and name ranges pass unchanged. FromDate and ToDate go
                // through Convert.ToDateTime, so bad date text throws FormatException and is
                // caught below.
                DtLedgerRegister = objBAL.LedgerRegister(user.LoginName,
                                                            EncryptionUtility.Decrypt(user.Password),
                                                            user.DataString,
                                                            user.FirmNumber,
                                                            Convert.ToDateTime(vLedgerRegisterParam.FromDate),
                                                            Convert.ToDateTime(vLedgerRegisterParam.ToDate),
                                                            vLedgerRegisterParam.FromClientCode,
                                                            vLedgerRegisterParam.ToClientCode,
                                                            vLedgerRegisterParam.FromName,
                                                            vLedgerRegisterParam.ToName,
                                                            vLedgerRegisterParam.UDSClients,
                                                            vLedgerRegisterParam.BranchCode,
                                                            vLedgerRegisterParam.NVOUCHERTYPE,
                                                            user.FinancialYear,
                                                            user.FiredFrom,
                                                            out Message
                                                            );
                // This check sits inside the try block, so any exception raised from here is also
                // handled by the catch below.
                if (ExceptionFormating.HasError(Message))
                    ExceptionFormating.SendException(Message);

            }
            catch (Exception ex)
            {
                // Any exception goes to Helper.SendException rather than ExceptionFormating, which
                // the message check uses.
                Helper.SendException(ex);
            }

            // This is null when the library call did not complete.
            return DtLedgerRegister;
        }


    }
}
