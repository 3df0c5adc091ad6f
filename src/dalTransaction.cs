/*
 * Transaction report data access for the signed-in user's firm. GetFinancialDate and
 * GetTransactionDate list transaction dates from two different tables by plain SQL: the first
 * returns all dates oldest first, the second a range newest first. GetTransactionRecords and
 * getSingleClientRecords each create an APC_ClientWiseTransaction report object, give it
 * CurrentDatabase, and pass the user's credentials with the TransactionReportParam filters. Error
 * text comes back by ref and is forwarded through ExceptionFormating.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using Oracle.ManagedDataAccess.Client;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model;
using Model.User;
using ldNSDLDLL.Class.Reports;
using Model.MainReports;
using Model.Helper;


namespace DataAccessLayer
{
    public sealed class dalTransaction : DALBase
    {
        public dalTransaction(modUsers oUser):base(oUser)
        {
        }

        public DataTable GetFinancialDate()
        {
            DataSet dataSet=null;
            try
            {
                StringBuilder sqlSelectBuilder=new StringBuilder();
                // There are no date bounds here: each distinct dtrandate in tbltrandates for the
                // firm comes back, in ascending order.
                sqlSelectBuilder.Append(string.Format("select distinct dtrandate from tbltrandates where nfirmnumber={0} order by dtrandate ",user.FirmNumber));
                DbCommand cmdCounts=CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlSelectBuilder));
                dataSet=CurrentDatabase.ExecuteDataSet(cmdCounts);
            }

            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dataSet.Tables[0];
        }

        /// <summary>
        /// FromDate and ToDate must both have values, because .Value on an empty nullable throws
        /// InvalidOperationException.
        /// </summary>
        public DataSet GetTransactionRecords(TransactionReportParam transactionReportParam)
        {
            string errorMsg = string.Empty;
            DataSet ds = null;

            APC_ClientWiseTransaction obj = new APC_ClientWiseTransaction();
            // The report object takes this instance's CurrentDatabase before the call.
            obj.OraConnection = (CurrentDatabase);

            // The report type is sent by name, with PrinterFriendlyPDF sent as "Pdf".
            // Convert.ToDateTime turns a null bounce-email date into DateTime.MinValue.
            ds = obj.ClientWiseTransaction(user.LoginName, 
                                    EncryptionUtility.Decrypt(user.Password), 
                                    user.DataString,
                                    transactionReportParam.FromDate.Value, 
                                    transactionReportParam.ToDate.Value, 
                                    transactionReportParam.EntireClient, 
                                    transactionReportParam.BranchCode, 
                                    transactionReportParam.FromFamilyCode, 
                                    transactionReportParam.ToFamilyCode, 
                                    transactionReportParam.GroupCode, 
                                    transactionReportParam.UDSClients,
                                    transactionReportParam.FromName,
                                    transactionReportParam.ToName,
                                    transactionReportParam.FromClientCode,
                                    transactionReportParam.ToClientCode,
                                    user.FirmNumber, 
                                    transactionReportParam.SortOrder, 
                                    transactionReportParam.FinancialYear, 
                                    user.FiredFrom, 
                                    transactionReportParam.IsLadgerBalance,
                                    transactionReportParam.IsUnBilledclient, 
                                    transactionReportParam.IsAllHolding ,
                                    transactionReportParam.IsSELVOTECFormat,
                                    transactionReportParam.IsOmitClient,
                                    transactionReportParam.ReportType == Model.Settings.ReportType.PrinterFriendlyPDF ? Convert.ToString(Model.Settings.ReportType.Pdf) : Convert.ToString( transactionReportParam.ReportType),
                                    transactionReportParam.ISINCode,
                                    transactionReportParam.IsBounceEmail,
                                    Convert.ToDateTime(transactionReportParam.BounceEmailFromDate),
                                    Convert.ToDateTime(transactionReportParam.BounceEmailToDate), 
                                    ref errorMsg
                                    );
            // Error text set through ref errorMsg goes to ExceptionFormating.SendException when
            // HasError recognises it; the DataSet is returned either way.
            if (ExceptionFormating.HasError(errorMsg)) ExceptionFormating.SendException(errorMsg);
            return ds;
        }

        /// <summary>
        /// Fetches client details for a transaction period. Unlike GetTransactionRecords, it passes
        /// IsAllHolding but no client-code or name range, EntireClient, UDSClients or
        /// FinancialYear.
        /// </summary>
        public DataTable getSingleClientRecords(TransactionReportParam transactionReportParam)
        {
            string errorMsg=string.Empty;;
            DataTable dataTable=null;

            // A fresh report object is made per call, so no state carries over from
            // GetTransactionRecords.
            APC_ClientWiseTransaction obj = new APC_ClientWiseTransaction();
            obj.OraConnection = (CurrentDatabase);

            dataTable = obj.ClientDetails(user.LoginName,
                                    EncryptionUtility.Decrypt(user.Password),
                                    user.DataString,
                                    transactionReportParam.FromDate.Value,
                                    transactionReportParam.ToDate.Value,  
                                    transactionReportParam.BranchCode,
                                    transactionReportParam.FromFamilyCode, 
                                    transactionReportParam.ToFamilyCode,
                                    transactionReportParam.GroupCode,                                           
                                    transactionReportParam.IsAllHolding,
                                    user.FirmNumber,
                                    transactionReportParam.SortOrder, 
                                    user.FiredFrom,                                      
                                    ref errorMsg);
            if (ExceptionFormating.HasError(errorMsg)) ExceptionFormating.SendException(errorMsg);
            return dataTable;
        }

        public DataTable GetTransactionDate(DateTime StartDate, DateTime EndDate)
        {
            DataSet dataSet = null;
            try
            {
                StringBuilder sqlSelectBuilder = new StringBuilder();
                // Reads dpnsdl.TBLTRANSACTIONDATES, not the tbltrandates table used by
                // GetFinancialDate, and keeps dates between both bounds inclusive, newest first.
                // The bounds are written as dd/MM/yyyy text and parsed with the same to_date mask.
                sqlSelectBuilder.Append(" select distinct dtrandate as TransactionDate  from dpnsdl.TBLTRANSACTIONDATES ");
                sqlSelectBuilder.AppendFormat(" where nfirmnumber = {0} and DTRANDATE between to_date('{1}', 'dd/MM/yyyy') and  to_date('{2}', 'dd/MM/yyyy') ", user.FirmNumber, StartDate.ToString("dd/MM/yyyy"), EndDate.ToString("dd/MM/yyyy"));
                sqlSelectBuilder.Append(" order by dtrandate desc ");
                DbCommand cmdCounts = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlSelectBuilder));
                dataSet = CurrentDatabase.ExecuteDataSet(cmdCounts);
            }

            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dataSet.Tables[0];
        }
    }
}
