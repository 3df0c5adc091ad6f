/*
 * Fetches the anti-money-laundering report of income against transaction value. A report object
 * uses the current database connection and takes the user's credentials and firm together with the
 * date range, branch, group and family code range from the parameter object. Error text written to
 * strError is raised through the exception formatter.
 */
using System;
using ldNSDLDLL.Class.Reports.MIS;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Helper;
using Model.User;

namespace DataAccessLayer.MISReports
{
    public class dalPMLAIncomeValueTran : DALBase
    {
        public dalPMLAIncomeValueTran(modUsers user)
            : base(user)
        {

        }

        #region PMLAReportIncomeValueTransactions


        public DataTable getPMLAIncomeValueTran(Model.MISReports.modPMLAIncomeValueTranParam vmodPMLAIncomeValueTranParam)
        {
            DataTable objDT = null;
            string strError = string.Empty;

            APC_PMLAReportIncomeValueTransactions objPMLA = new APC_PMLAReportIncomeValueTransactions();
            objPMLA.OraConnection = CurrentDatabase;
            // Unlike several sibling reports, no client code or name range is sent, only branch,
            // group and family codes.
            objDT = objPMLA.PMLAReportIncomeValueTransactions(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString,
                user.FirmNumber, Convert.ToDateTime(vmodPMLAIncomeValueTranParam.FromDate), Convert.ToDateTime(vmodPMLAIncomeValueTranParam.ToDate),
                vmodPMLAIncomeValueTranParam.BranchCode, vmodPMLAIncomeValueTranParam.GROUPCODE, vmodPMLAIncomeValueTranParam.FromFamilyCode, vmodPMLAIncomeValueTranParam.ToFamilyCode,user.FiredFrom, ref strError);

            if (Model.ExceptionFormating.HasError(strError)) Model.ExceptionFormating.SendException(strError);

            return objDT;
        }
       #endregion
    }

    
}
