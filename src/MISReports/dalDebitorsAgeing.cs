/*
 * Produces debtor and creditor ageing analysis tables and freezes accounts named in a file. The
 * client-wise analysis goes through APC_DebitorsCreditorsAgeingAnalysis and uses ISNORMAL to pick
 * between the normal calculation and the on-balance one. The family-wise analysis goes through
 * APC_FamilywiseDebitorsCreditorsAgeingAnalysis. Both analyses pass three integer ageing values,
 * the first letter of CRDR, the user's financial year and a current-balance figure, then forward
 * any library error message to ExceptionFormating.SendException. Saving runs the stored procedure
 * dpnsdl.SP_FREEZEACCOUNT through Helper.BeginTran and returns its trimmed text result.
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
    /// This class is used to generate Debitors Ageing Analysis data. 
    /// </summary>
    public class dalDebitorsAgeing : DALBase
    {
        /// <summary>
        /// The user passed here becomes the DALBase user whose login, firm and financial year every
        /// method below sends.
        /// </summary>
        public dalDebitorsAgeing(Model.User.modUsers user)
            : base(user)
        {
        }

        /// <summary>
        /// this method is used to execute Debitors Ageing Analysis in client wise details. 
        /// </summary>
        /// <param name="vParam"></param>
        /// <returns></returns>
        public DataTable getDebitorAgeingClientWise(modDebitorsAgeingParam vParam)
        {
            ldNSDLDLL.Class.Reports.MIS.APC_DebitorsCreditorsAgeingAnalysis objDebitorAgeing = new ldNSDLDLL.Class.Reports.MIS.APC_DebitorsCreditorsAgeingAnalysis();
            // The library object must have the connection before either analysis call is made on
            // it.
            objDebitorAgeing.OraConnection = CurrentDatabase;

            string Message = "";
            DataTable dtDebitorAgeing = new DataTable();
            // Both branches pass identical argument lists and differ only in the library method
            // called, so an argument change has to be made in both.
            if (vParam.ISNORMAL)
            {
                // NNETFINALDRCR1 to NNETFINALDRCR3 go through Convert.ToInt32 and NCURRBALANCE
                // through Convert.ToDecimal, so non-numeric text throws FormatException.
                // CRDR.Substring(0, 1) keeps only the first character, so a value beginning with D
                // sends just D. An empty or null CRDR throws before the call. IsPreviousYear and
                // the holding and market-rate dates are passed unchanged.
                dtDebitorAgeing = objDebitorAgeing.DebitorsCreditorsAgeingAnalysis(user.LoginName,
                                                                                EncryptionUtility.Decrypt(user.Password),
                                                                                user.DataString,
                                                                                user.FirmNumber,
                                                                                Convert.ToDateTime(vParam.FromDate),
                                                                                Convert.ToInt32(vParam.NNETFINALDRCR1),
                                                                                Convert.ToInt32(vParam.NNETFINALDRCR2),
                                                                                Convert.ToInt32(vParam.NNETFINALDRCR3),
                                                                                vParam.CRDR.Substring(0, 1),
                                                                                user.FinancialYear,
                                                                                vParam.BranchCode,
                                                                                vParam.FromClientCode,
                                                                                vParam.ToClientCode,
                                                                                vParam.UDSClients,
                                                                                Convert.ToDecimal(vParam.NCURRBALANCE),
                                                                                user.FiredFrom,
                                                                                vParam.IsPreviousYear,
                                                                                vParam.DHOLDINGDATE,
                                                                                vParam.DMARKETRATEDATE,
                                                                                out Message);
            }
            else
            {
                dtDebitorAgeing = objDebitorAgeing.DebitorsCreditorsAgeingAnalysisOnBalance(user.LoginName,
                                                                                EncryptionUtility.Decrypt(user.Password),
                                                                                user.DataString,
                                                                                user.FirmNumber,
                                                                                Convert.ToDateTime(vParam.FromDate),
                                                                                Convert.ToInt32(vParam.NNETFINALDRCR1),
                                                                                Convert.ToInt32(vParam.NNETFINALDRCR2),
                                                                                Convert.ToInt32(vParam.NNETFINALDRCR3),
                                                                                 vParam.CRDR.Substring(0, 1),
                                                                                user.FinancialYear,
                                                                                vParam.BranchCode,
                                                                                vParam.FromClientCode,
                                                                                vParam.ToClientCode,
                                                                                vParam.UDSClients,
                                                                                Convert.ToDecimal(vParam.NCURRBALANCE),
                                                                                user.FiredFrom,
                                                                                vParam.IsPreviousYear,
                                                                                vParam.DHOLDINGDATE,
                                                                                vParam.DMARKETRATEDATE,
                                                                                out Message);
            }

            // Only the library's message is checked; a table with no rows is returned without any
            // report.
            if (ExceptionFormating.HasError(Message))
                ExceptionFormating.SendException(Message);

            return dtDebitorAgeing;
        }


        /// <summary>
        /// This method is used to freeze the accounts listed in the given file for Debitors Ageing Analysis in client wise.
        /// </summary>
        /// <param name="vParam"></param>
        /// <returns></returns>
        public string SaveDebitorsAgeingClientWise(modDebitorsAgeingParam vParam)
        {
            string Result = string.Empty;
            try
            {
                // The procedure takes the user's DBFileDirectory, the firm number and the file
                // name from vParam, and writes its outcome to the Oresult out parameter, which
                // holds up to 5000 characters.
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_FREEZEACCOUNT");
                CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.AnsiString, user.DBFileDirectory);
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "ICFILENAME", DbType.AnsiString, vParam.CFILENAME);
                // Result takes the value Helper.BeginTran returns. The delegate given to it reads
                // Oresult, and Convert.ToString turns a null or DBNull parameter value into an
                // empty string.
                Result = Helper.BeginTran(CurrentDatabase, cmd, delegate()
                {
                    Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                    return Result;
                });
            }
            catch (Exception ex)
            {
                // Any exception raised while building or running the command goes to
                // Helper.SendException, and Result keeps whatever it held, which is empty unless
                // the delegate had already run.
                Helper.SendException(ex);
            }
            // Leading and trailing whitespace in the procedure's message is removed before it
            // reaches the caller.
            return Result.Trim();
        }

        /// <summary>
        /// this method is used to execute Debitors Ageing Analysis in family wise details.
        /// </summary>
        /// <param name="vParam"></param>
        /// <returns></returns>
        public DataTable getDebitorAgeingFamilyWise(modDebitorsAgeingParam vParam)
        {
            ldNSDLDLL.Class.Reports.MIS.APC_FamilywiseDebitorsCreditorsAgeingAnalysis objDebitorAgeing = new ldNSDLDLL.Class.Reports.MIS.APC_FamilywiseDebitorsCreditorsAgeingAnalysis();
            objDebitorAgeing.OraConnection = CurrentDatabase;

            string Message = "";
            DataTable dtDebitorAgeing = new DataTable();

            // For ReportType.Normal the code range comes from FromFamilyCode and ToFamilyCode. For
            // any other report type, the client codes take those two positions, and the family
            // names are sent in both cases. Unlike the client-wise call, no branch, previous-year
            // flag or holding and market-rate dates are sent.
            dtDebitorAgeing = objDebitorAgeing.FamilywiseDebitorsCreditorsAgeingAnalysis(user.LoginName,
                                                                                 EncryptionUtility.Decrypt(user.Password),
                                                                                 user.DataString,
                                                                                 user.FirmNumber,
                                                                                 Convert.ToDateTime(vParam.FromDate),
                                                                                 Convert.ToInt32(vParam.NNETFINALDRCR1),
                                                                                 Convert.ToInt32(vParam.NNETFINALDRCR2),
                                                                                 Convert.ToInt32(vParam.NNETFINALDRCR3),
                                                                                 vParam.CRDR.Substring(0, 1),
                                                                                 user.FinancialYear,
                                                                                 vParam.ReportType == ReportType.Normal ? vParam.FromFamilyCode : vParam.FromClientCode,
                                                                                 vParam.ReportType == ReportType.Normal ? vParam.ToFamilyCode :  vParam.ToClientCode,
                                                                                 vParam.FromFamilyName,
                                                                                 vParam.ToFamilyName,
                                                                                 vParam.UDSClients,
                                                                                 Convert.ToDecimal(vParam.NCURRBALANCE),
                                                                                 user.FiredFrom,
                                                                                 out Message);

            // As in the client-wise method, an empty table is returned as is and only the message
            // is checked.
            if (ExceptionFormating.HasError(Message))
                ExceptionFormating.SendException(Message);

            return dtDebitorAgeing;
        }

    }
}
