using System.Data.Common;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Security.Cryptography;
using System.Net.Mail;

using Model;
using Model.Settings;
using Model.Helper;
using Model.User;
using Model.MISReports;


namespace DataAccessLayer.MISReports
{
    /// <summary>
    /// This class used to generate DP income report.
    /// </summary>
    public class dalDPIncomeReport : DALBase
    {

        public dalDPIncomeReport(Model.User.modUsers _CurrentUser)
            : base(_CurrentUser)
        {
        }

        /// <summary>
        /// This method is used to execute DP income report.
        /// </summary>
        /// <param name="_modDPIncomeReportCriteria"></param>
        /// <returns></returns>
        public DataTable getDPIncomeReport(modDPIncomeReportCriteria _modDPIncomeReportCriteria)
        {
            // The table is replaced by whatever DPIncomeReport returns, which may be null. A null
            // result skips the empty-row check below and is returned as it is.
            DataTable dtableDpIncome = new DataTable();
            string Result = string.Empty;

            // OraConnection must be set to the current database before DPIncomeReport is called.
            ldNSDLDLL.Class.Reports.MIS.APC_DPIncome objDpIncome = new ldNSDLDLL.Class.Reports.MIS.APC_DPIncome();
            objDpIncome.OraConnection = CurrentDatabase;

            // The dates are passed exactly as held in the criteria, with no conversion. The six
            // trailing string arguments are always empty here.
            dtableDpIncome = objDpIncome.DPIncomeReport(user.LoginName,
                                                        EncryptionUtility.Decrypt(user.Password),
                                                        user.DataString,
                                                        user.FirmNumber,
                                                        _modDPIncomeReportCriteria.DFROMDATE,
                                                        _modDPIncomeReportCriteria.DTODATE,
                                                        string.Empty, // empty value for cservice (As per Business logic)
                                                        string.Empty, // empty value for cdefaultrate (As per Business logic)
                                                        string.Empty, // empty value for nincvalue (As per Business logic)
                                                        string.Empty, // empty value for ndownloadincome
                                                        string.Empty, // empty value for nrecovndownloadincome
                                                        string.Empty, // empty value for ntotalincome
                                                        user.FiredFrom,
                                                        out Result);

            // An empty table sends "Records Not Found" before Result is looked at, so that message
            // goes first even when Result also holds an error.
            if (dtableDpIncome != null && dtableDpIncome.Rows.Count == 0)
                ExceptionFormating.SendException("Records Not Found");
            if (ExceptionFormating.HasError(Result))
                ExceptionFormating.SendException(Result);


            return dtableDpIncome;
        }



    }
}
