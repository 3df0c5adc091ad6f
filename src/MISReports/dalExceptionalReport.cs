/*
 * Builds the exceptional report through APC_ExceptionalReport. It filters by a date range, an
 * optional account date, a filter criterion, an amount, client type, branch and family code range,
 * and is scoped by the user's firm and financial year. Errors in the library's out message go to
 * ExceptionFormating.SendException. The table is returned as the library gave it, which may be
 * null or empty.
 */
using System;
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
    /// This class used to generate Exceptional report.
    /// </summary>
    public class dalExceptionalReport : DALBase
    {
        public dalExceptionalReport(Model.User.modUsers _CurrentUser)
            : base(_CurrentUser)
        {
        }

        /// <summary>
        /// This method is used to execute Exceptional report.
        /// </summary>
        /// <param name="_modExceptionalCriteria"></param>
        /// <returns></returns>
        public DataTable getExceptionalReport(modExceptionalCriteria _modExceptionalCriteria)
        {
            // The table starts as null rather than empty, so the caller receives exactly what the
            // library returns.
            DataTable dtableExceptional = null;
            string Result = string.Empty;

            ldNSDLDLL.Class.Reports.MIS.APC_ExceptionalReport objExceptionalReport = new ldNSDLDLL.Class.Reports.MIS.APC_ExceptionalReport();
            objExceptionalReport.OraConnection = CurrentDatabase;

            dtableExceptional = objExceptionalReport.ExceptionalReport(user.LoginName,
                                                                       EncryptionUtility.Decrypt(user.Password),
                                                                       user.DataString,
                                                                       user.FirmNumber,
                                                                       Convert.ToDateTime(_modExceptionalCriteria.FromDate),
                                                                       Convert.ToDateTime(_modExceptionalCriteria.ToDate),
                                                                       _modExceptionalCriteria.AccountDate != null ? true : false,
                                                                       _modExceptionalCriteria.AccountDate != null ? Convert.ToDateTime(_modExceptionalCriteria.AccountDate) : DateTime.Now,
                                                                       _modExceptionalCriteria.FilterCreteria,
                                                                       Convert.ToDouble(_modExceptionalCriteria.Amount),
                                                                       _modExceptionalCriteria.ClientType,
                                                                       _modExceptionalCriteria.BranchCode,
                                                                       _modExceptionalCriteria.FromFamilyCode,
                                                                       _modExceptionalCriteria.ToFamilyCode,
                                                                       user.FinancialYear,
                                                                       user.FiredFrom,
                                                                       out Result);
            
            // No empty-table check is made; only an error-bearing message is forwarded.
            if (ExceptionFormating.HasError(Result))
                ExceptionFormating.SendException(Result);

            return dtableExceptional;
        }

    }
}
