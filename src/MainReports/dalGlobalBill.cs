/*
 * Reads billing data for the global bill screens. A plain SQL query lists the distinct bill dates
 * in tblbillsummary for the user's firm. Two further methods hand the caller's
 * GlobalBillReportParam and the user's decrypted credentials to APC_ClientGobalBill and
 * APC_ClientBill on the shared CurrentDatabase connection, and each checks a by-reference error
 * string once its routine returns. The global bill call sends the parameter's financial year, its
 * ToDate and a bill-summary flag. The statement of charge call sends the user's financial year and
 * no to-date.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Data;
using ldNSDLDLL.Class.Reports;
using Model.User;
using Model;
using Model.Helper;
using Model.Settings;
using Model.MainReports;
namespace DataAccessLayer.MainReports
{
    public sealed class dalGlobalBill : DALBase
    {
        public dalGlobalBill(Model.User.modUsers oUser)
            : base(oUser)
        {

        }

        public DataTable getGlobalBillDate(DateTime StartDate, DateTime EndDate)
        {

            DataSet vDataSet = null;
            try
            {
                StringBuilder vsbSql = new StringBuilder();


                // Each bill date appears once, newest first, with both bounds inclusive. The
                // ddMMMyyy pattern still prints all four digits of a four-digit year, and the
                // dates are compared as text literals.
                vsbSql.Append(string.Format(@"select  distinct (t.dbilldate) as billDate from tblbillsummary t 
                    where  t.nfirmnumber ={0} and t.dbilldate>='{1}' and t.dbilldate<='{2}' order by t.dbilldate desc",
                user.FirmNumber, string.Format("{0:ddMMMyyy}", StartDate), string.Format("{0:ddMMMyyy}", EndDate)));



                DbCommand Command = CurrentDatabase.GetSqlStringCommand(Convert.ToString(vsbSql));
                vDataSet = CurrentDatabase.ExecuteDataSet(Command);

            }
            catch (Exception e)
            {
                Helper.SendException(e);
            }
            return vDataSet.Tables[0];
        }



        /// <summary>
        /// Returns the DataSet that APC_ClientGobalBill.ClientGobalBill produces for the chosen
        /// client range, family, group and name filters and the print options.
        /// </summary>
        public DataSet getGlobalBillRecords(GlobalBillReportParam vGlobalBillReportParam)
        {

            DataSet vDataSet = null;
            string strErrMsg = string.Empty;
            APC_ClientGobalBill vClientGobalBill = new APC_ClientGobalBill();
            vClientGobalBill.OraConnection = CurrentDatabase;
            // FromDate.Value throws InvalidOperationException when FromDate is null, whereas a
            // null ToDate is sent as DateTime.MinValue. The AnnualReportFormat report type is sent
            // as the name of StatementOfCharge, and every other type is sent as its own name.
            vDataSet = vClientGobalBill.ClientGobalBill(

            user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password),
            user.DataString, user.FirmNumber, vGlobalBillReportParam.FromDate.Value,
            vGlobalBillReportParam.ToDate ?? DateTime.MinValue,
            vGlobalBillReportParam.FinancialYear,
            vGlobalBillReportParam.EntireClient, vGlobalBillReportParam.BranchCode,
            vGlobalBillReportParam.FromFamilyCode, vGlobalBillReportParam.ToFamilyCode,
            vGlobalBillReportParam.GroupCode, vGlobalBillReportParam.UDSClients,
            vGlobalBillReportParam.FromName, vGlobalBillReportParam.ToName,
            vGlobalBillReportParam.FromClientCode, vGlobalBillReportParam.ToClientCode,
            vGlobalBillReportParam.IsAccountingInformation, vGlobalBillReportParam.IsTransactionStatementCharged,
            vGlobalBillReportParam.IsTransactionStatementAll, vGlobalBillReportParam.IsSELVOTECFormat,
            vGlobalBillReportParam.IsPrintFinancialStatement, vGlobalBillReportParam.IsHoldingStatement,
            vGlobalBillReportParam.IsPrintBillSummary,
            vGlobalBillReportParam.ReportType == ReportType.AnnualReportFormat ? Convert.ToString(ReportType.StatementOfCharge) : Convert.ToString(vGlobalBillReportParam.ReportType),
            user.FiredFrom, vGlobalBillReportParam.IsPRIDERAFormat,
            vGlobalBillReportParam.IsAllBill, vGlobalBillReportParam.IsBounceEmail,
            Convert.ToDateTime(vGlobalBillReportParam.BounceEmailFromDate), Convert.ToDateTime(vGlobalBillReportParam.BounceEmailToDate), vGlobalBillReportParam.IsUnBilled, vGlobalBillReportParam.IsShowFinancialBegin,
            vGlobalBillReportParam.IsGSTBill
            , vGlobalBillReportParam.IsIncludeClosedAcc, ref strErrMsg);

            // A non-empty error text from the routine is forwarded to
            // ExceptionFormating.SendException.
            if (ExceptionFormating.HasError(strErrMsg)) ExceptionFormating.SendException(strErrMsg);

            return vDataSet;
        }


        /// <summary>
        /// Builds the statement of charge data through APC_ClientBill with the same report-type
        /// mapping as getGlobalBillRecords. It uses the user's FinancialYear in place of the
        /// parameter's and sends no to-date, bill-summary or PRIDERA flags.
        /// </summary>
        public DataSet getSatementofChargeRecords(GlobalBillReportParam vGlobalBillReportParam)
        {

            DataSet vDataSet = null;
            string strErrMsg = string.Empty;
            APC_ClientBill vClientGobalBill = new APC_ClientBill();
            vClientGobalBill.OraConnection = CurrentDatabase;
            // In this routine's argument order, the all-bill, GST and closed-account flags come
            // before the bounce-email flag and its two dates.
            vDataSet = vClientGobalBill.ClientBill(
            user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password),
            user.DataString, user.FirmNumber, vGlobalBillReportParam.FromDate.Value,
            user.FinancialYear,
            vGlobalBillReportParam.EntireClient, vGlobalBillReportParam.BranchCode,
            vGlobalBillReportParam.FromFamilyCode, vGlobalBillReportParam.ToFamilyCode,
            vGlobalBillReportParam.GroupCode, vGlobalBillReportParam.UDSClients,
            vGlobalBillReportParam.FromName, vGlobalBillReportParam.ToName,
            vGlobalBillReportParam.FromClientCode, vGlobalBillReportParam.ToClientCode,
            vGlobalBillReportParam.IsAccountingInformation, vGlobalBillReportParam.IsTransactionStatementCharged,
            vGlobalBillReportParam.IsTransactionStatementAll, vGlobalBillReportParam.IsSELVOTECFormat,
            vGlobalBillReportParam.IsPrintFinancialStatement, vGlobalBillReportParam.IsHoldingStatement,
            vGlobalBillReportParam.ReportType == ReportType.AnnualReportFormat ? Convert.ToString(ReportType.StatementOfCharge) : Convert.ToString(vGlobalBillReportParam.ReportType),
            user.FiredFrom, vGlobalBillReportParam.IsAllBill, vGlobalBillReportParam.IsGSTBill, vGlobalBillReportParam.IsIncludeClosedAcc,
             vGlobalBillReportParam.IsBounceEmail, Convert.ToDateTime(vGlobalBillReportParam.BounceEmailFromDate), Convert.ToDateTime(vGlobalBillReportParam.BounceEmailToDate),
            vGlobalBillReportParam.IsUnBilled, ref strErrMsg);

            if (ExceptionFormating.HasError(strErrMsg)) ExceptionFormating.SendException(strErrMsg);

            return vDataSet;
        }
    }
}
