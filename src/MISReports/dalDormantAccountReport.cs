/*
 * Fetches dormant accounts for a date range and a branch through APC_DormantAccountsReports, using
 * the logged-in user's credentials and the inherited CurrentDatabase connection. A non-null table
 * with no rows is reported as Records Not Found before the library's out message is checked for an
 * error.
 */
using System;
using System.Data.Common;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Security.Cryptography;
using System.Net.Mail;

using Model;
using Model.MISReports;
using Model.Settings;
using Model.Helper;
using Model.User;

namespace DataAccessLayer.MISReports
{
    /// <summary>
    /// This class used to generate Dormant account details.
    /// </summary>
    public class dalDormantAccountReport : DALBase
    {

        public dalDormantAccountReport(Model.User.modUsers _CurrentUser)
            : base(_CurrentUser)
        {
        }

        /// <summary>
        /// This method is used to execute Dormant account details. 
        /// </summary>
        /// <param name="vDormantAccountParam"></param>
        /// <returns></returns>
        public DataTable getDormantAccountReport(DormantAccountParamReport vDormantAccountParam)
        {
            DataTable dtableDormaant = new DataTable();
            string Result = string.Empty;

            ldNSDLDLL.Class.Reports.MIS.APC_DormantAccountsReports objDormant = new ldNSDLDLL.Class.Reports.MIS.APC_DormantAccountsReports();
            objDormant.OraConnection = CurrentDatabase;

            // Only the two dates and BranchCode narrow the report, and the library receives the
            // password after EncryptionUtility.Decrypt. A null date becomes DateTime.MinValue
            // through Convert.ToDateTime.
            dtableDormaant = objDormant.DormantAccountsReports(user.LoginName,
                                                               EncryptionUtility.Decrypt(user.Password),
                                                               user.DataString,
                                                               user.FirmNumber,
                                                               Convert.ToDateTime(vDormantAccountParam.FromDate),
                                                               Convert.ToDateTime(vDormantAccountParam.ToDate),
                                                               vDormantAccountParam.BranchCode,
                                                               user.FiredFrom,
                                                               out Result);

            // A null table skips the Records Not Found check, and only the error check below can
            // then report anything.
            if (dtableDormaant != null && dtableDormaant.Rows.Count == 0)
                ExceptionFormating.SendException("Records Not Found");
            if (ExceptionFormating.HasError(Result))
                ExceptionFormating.SendException(Result);

            return dtableDormaant;
        }


    }
}
