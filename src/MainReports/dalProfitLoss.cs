/*
 * Profit and loss data access: getProfitLoss passes the user's credentials, firm and financial
 * year with the requested date range to an APC_ProfitAndLossAccount report object and returns the
 * table it builds.
 */
using System;
using System.Data;
using System.Data.Common;

using Oracle.ManagedDataAccess.Client;
using Microsoft.Practices.EnterpriseLibrary.Data;

using Model;
using Model.User;
using Model.Helper;
using ldNSDLDLL.Class.Reports;
namespace DataAccessLayer.MainReports
{
    public sealed class dalProfitLoss:DALBase
    {
        public dalProfitLoss(modUsers oUser)
            : base(oUser)
        {
        }

        public DataTable getProfitLoss(DateTime dFromDate, DateTime dEndDate, out string cResult)
        {
            // An out parameter must be assigned before it can be passed on by ref. The report call
            // then writes its error text here, and the caller also receives it.
            cResult = string.Empty;
            DataTable dataTable=null ;
            APC_ProfitAndLossAccount obj = new APC_ProfitAndLossAccount();
            obj.OraConnection = (CurrentDatabase);
            dataTable =obj.ProfitAndLossAccount(user.LoginName,
                                      EncryptionUtility.Decrypt(user.Password),
                                      user.DataString, 
                                      user.FirmNumber, dFromDate,
                                      dEndDate,
                                      user.FinancialYear,
                                      user.FiredFrom, ref cResult);
            if (ExceptionFormating.HasError(cResult)) ExceptionFormating.SendException(cResult);
            return dataTable;
        }
    }
}
