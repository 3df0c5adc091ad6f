/*
 * Fetches the client-wise financial status report by passing the current user's credentials, firm,
 * financial year and origin to APC_ClientWiseFinancialStatus on the shared CurrentDatabase
 * connection. The call also carries the caller's date range, holding and closing dates, branch and
 * display flags. Errors come back as text in a by-reference string and are checked after the call.
 */
using System;
using System.Data.Common;
using ldNSDLDLL.Class.Reports;
using System.Data;
using Model.User;
using Model;
using Model.Helper;
using Model.MainReports;
using Model.Settings;
 

namespace DataAccessLayer.MainReports
{
    public class dalFinancialSummary : DALBase
    {
        public dalFinancialSummary(Model.User.modUsers user)
            : base(user)
        {

        }

        public DataTable getFinancialSummary(modFinancialSummaryParam vParam)
        {
            APC_ClientWiseFinancialStatus vAPCClientWiseFinancialStatus  ;
            vAPCClientWiseFinancialStatus  = new APC_ClientWiseFinancialStatus();
            vAPCClientWiseFinancialStatus.OraConnection = CurrentDatabase;
            string strErrMsg = "";
            System.Data.DataTable vDataTable ;

            // The stored password goes through EncryptionUtility.Decrypt before it is sent, and
            // FromDate and ToDate are turned into DateTime with Convert.ToDateTime.
            vDataTable  = vAPCClientWiseFinancialStatus.ClientWiseFinancialStatus(user.LoginName,Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, Convert.ToDateTime(vParam.FromDate), Convert.ToDateTime(vParam.ToDate),
                vParam.DHOLDINGDATE,vParam.DCLOSINGDATE,vParam.ISHOLDINGVALUATION,vParam.ISSHOWACCOUNTDETAILS,user.FinancialYear, vParam.BranchCode, user.FiredFrom, vParam.ISEXCLUDEZERO, ref strErrMsg);

            // HasError decides whether the text filled in by the routine counts as an error before
            // it is forwarded.
            if (ExceptionFormating.HasError(strErrMsg))
                ExceptionFormating.SendException(strErrMsg);

            return vDataTable;

        }




    }
}
