/*
 * Holding report data access for the signed-in user's firm. GetHoldingDate and GetClosingDate list
 * stored holding dates and market-rate dates within a range, newest first. CheckHolding tests
 * whether holdings exist for the requested date and, if not, suggests the nearest earlier holding
 * date paired with a market-rate date. ClientwiseHolding and ClientwiseHoldingScreen pass the
 * report parameters and the user's credentials to an APC_ClientWiseHolding report object, and
 * getReportsNotes reads the notes stored for a report code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;

using Oracle.ManagedDataAccess.Client;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model;
using Model.User;
using ldNSDLDLL.Class.Reports;
using Model.Helper;

namespace DataAccessLayer
{
    public sealed class dalHolding : DALBase
    {
       public dalHolding(modUsers oUser):base(oUser)
        {
        }

        public DataTable GetHoldingDate(DateTime StartDate, DateTime EndDate)
        {
            DataSet dataSet=null;
            try
            {
                StringBuilder sqlSelectBuilder=new StringBuilder();
                // Keeps dates in tbldates for the user's firm between both bounds inclusive. The
                // bounds go in as dd/MM/yyyy text and back through to_date with the same mask, and
                // DISTINCT removes repeats.
                sqlSelectBuilder.Append("select distinct dholdingdate as  HoldingDate ");
                sqlSelectBuilder.Append("from tbldates ");
                sqlSelectBuilder.Append(string.Format("where nfirmnumber={0} and  dholdingdate between to_date('{1}','dd/MM/yyyy') and  to_date('{2}','dd/MM/yyyy')", user.FirmNumber,StartDate.ToString("dd/MM/yyyy"),EndDate.ToString("dd/MM/yyyy")));
                sqlSelectBuilder.Append(" order by dholdingdate desc" );
                DbCommand cmdCounts=CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlSelectBuilder));
                dataSet=CurrentDatabase.ExecuteDataSet(cmdCounts);
            }

            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dataSet.Tables[0];
        }

        public DataTable GetClosingDate(DateTime StartDate, DateTime EndDate)
        {
            DataSet dataSet = null;
            try
            {
                StringBuilder sqlSelectBuilder = new StringBuilder();
                // Unlike GetHoldingDate, this query has no firm condition. It lists each distinct
                // dmarketrateason in the range from dpnsdl.TBLMARKETRATEHISTORY, newest first.
                sqlSelectBuilder.Append("select distinct dmarketrateason as ClosingDate ");
                sqlSelectBuilder.Append(" from dpnsdl.TBLMARKETRATEHISTORY  ");
                sqlSelectBuilder.Append(string.Format("where dmarketrateason between to_date('{0}','dd/MM/yyyy') and  to_date('{1}','dd/MM/yyyy')", StartDate.ToString("dd/MM/yyyy"), EndDate.ToString("dd/MM/yyyy")));
                sqlSelectBuilder.Append("order by dmarketrateason desc");
                DbCommand cmdCounts = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlSelectBuilder));
                dataSet = CurrentDatabase.ExecuteDataSet(cmdCounts);
            }

            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dataSet.Tables[0];
        }
        /// <summary>
        /// Returns a string contract. It is empty when holdings exist for FromDate or when no
        /// earlier holding date is found. Otherwise it holds the latest holding date on or before
        /// FromDate as dd-MMM-yyyy, then '~', then either the latest market-rate date on or before
        /// ToDate in the same form or a space. A failure returns "-999" followed by the exception
        /// message.
        /// </summary>
        public string CheckHolding(Model.MainReports.HoldingReportParam vHoldingReportParam)
        {
            DataSet dataSet = null;
            DbCommand cmdCounts = null;

            // A client BOID is used only when the from and to client codes are equal. For a range,
            // vClientBOID is empty and the firm-wide Tbldates table is checked instead of the
            // per-client Tblbodates.
            string vClientBOID = vHoldingReportParam.FromClientCode == vHoldingReportParam.ToClientCode ? vHoldingReportParam.FromClientCode : string.Empty;
            try
            {
                StringBuilder sqlSelectBuilder = new StringBuilder();
                if (string.IsNullOrWhiteSpace(vClientBOID))
                {
                    // Count(*) without GROUP BY yields exactly one row even when nothing matches,
                    // so Rows[0] below exists. A count above zero means holdings exist for the
                    // exact FromDate and nothing needs suggesting.
                    sqlSelectBuilder.Append(" Select Count(*) as nCount ");
                    sqlSelectBuilder.Append("   From Tbldates ");
                    sqlSelectBuilder.AppendFormat("  Where Nfirmnumber = {0} ", user.FirmNumber);
                    sqlSelectBuilder.AppendFormat("    And Dholdingdate = '{0:ddMMMyyyy}' ", vHoldingReportParam.FromDate);

                    cmdCounts = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlSelectBuilder));
                    dataSet = CurrentDatabase.ExecuteDataSet(cmdCounts);
                    if (dataSet != null && dataSet.Tables.Count > 0)
                    {
                        if (Convert.ToInt64(dataSet.Tables[0].Rows[0]["nCount"]) > 0) return string.Empty;

                        // The builder, data set and command are reset so the same variables can
                        // carry the follow-up query for the latest holding date not after
                        // FromDate. That query is only built here; it runs after the if/else.
                        sqlSelectBuilder.Clear();
                        dataSet = null;
                        cmdCounts = null;

                        sqlSelectBuilder.Append(" Select Max(Dholdingdate) As Dholdingdate ");
                        sqlSelectBuilder.Append("   From Tbldates ");
                        sqlSelectBuilder.AppendFormat("  Where Nfirmnumber = {0} ", user.FirmNumber);
                        sqlSelectBuilder.AppendFormat("    And Dholdingdate <= '{0:ddMMMyyyy}' ", vHoldingReportParam.FromDate);
                    }
                    else
                        return string.Empty;
                }
                else
                {
                    sqlSelectBuilder.Append(" Select Count(*) as nCount ");
                    sqlSelectBuilder.Append("   From Tblbodates ");
                    sqlSelectBuilder.AppendFormat("  Where Nfirmnumber = {0} ", user.FirmNumber);
                    // The client code is bound as a parameter rather than written into the SQL
                    // text.
                    sqlSelectBuilder.Append("    And Cclientboid = :ClientBoid ");
                    sqlSelectBuilder.AppendFormat("    And Dholdingdate = '{0:ddMMMyyyy}' ", vHoldingReportParam.FromDate);

                    cmdCounts = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlSelectBuilder));
                    CurrentDatabase.AddInParameter(cmdCounts, ":ClientBoid", DbType.String, vClientBOID);
                    dataSet = CurrentDatabase.ExecuteDataSet(cmdCounts);
                    if (dataSet != null && dataSet.Tables.Count > 0)
                    {
                        if (Convert.ToInt64(dataSet.Tables[0].Rows[0]["nCount"]) > 0) return string.Empty;
                        sqlSelectBuilder.Clear();
                        dataSet = null;
                        cmdCounts = null;
                        sqlSelectBuilder.Append(" Select Max(Dholdingdate) As Dholdingdate ");
                        sqlSelectBuilder.Append("   From Tblbodates ");
                        sqlSelectBuilder.AppendFormat("  Where Nfirmnumber = {0} ", user.FirmNumber);
                        sqlSelectBuilder.Append("    And Cclientboid = :ClientBoid ");
                        sqlSelectBuilder.AppendFormat("    And Dholdingdate <= '{0:ddMMMyyyy}' ", vHoldingReportParam.FromDate);
                    }
                    else
                        return string.Empty;
                }

                // GetSqlStringCommand yields a new command, so the :ClientBoid parameter added to
                // the count command must be added again for the single-client query.
                cmdCounts = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlSelectBuilder));
                if (!string.IsNullOrWhiteSpace(vClientBOID))
                    CurrentDatabase.AddInParameter(cmdCounts, ":ClientBoid", DbType.String, vClientBOID);
                dataSet = CurrentDatabase.ExecuteDataSet(cmdCounts);
                if (dataSet != null && dataSet.Tables.Count > 0)
                {
                    // Max over no rows still gives one row, holding NULL. DBNull here therefore
                    // means no holding date exists on or before FromDate, and the empty result is
                    // returned.
                    if (dataSet.Tables[0].Rows[0]["Dholdingdate"] == DBNull.Value) return string.Empty;
                    // From here on, vClientBOID is reused to build the returned text, starting
                    // with the found holding date formatted as dd-MMM-yyyy.
                    vClientBOID = dataSet.Tables[0].Rows[0].Field<DateTime>("Dholdingdate").ToString("dd-MMM-yyyy");

                    sqlSelectBuilder.Clear();
                    dataSet = null;
                    cmdCounts = null;
                    // With a ToDate, the latest Mv_Marketdate date on or before it is appended
                    // after '~'. Without a ToDate, or when that maximum is NULL, '~' followed by a
                    // space is appended instead, so the second part is blank rather than absent.
                    if (vHoldingReportParam.ToDate.HasValue)
                    {
                        sqlSelectBuilder.Append(" Select Max(Dmarketrateason) As Dmarketrateason ");
                        sqlSelectBuilder.Append("   From Mv_Marketdate ");
                        sqlSelectBuilder.AppendFormat("  Where Dmarketrateason <= '{0:ddMMMyyyy}' ", vHoldingReportParam.ToDate);

                        cmdCounts = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlSelectBuilder));
                        dataSet = CurrentDatabase.ExecuteDataSet(cmdCounts);
                        if (dataSet != null && dataSet.Tables.Count > 0)
                        {
                            if (dataSet.Tables[0].Rows[0]["Dmarketrateason"] == DBNull.Value)
                                vClientBOID += "~ ";
                            else
                                vClientBOID += "~" + dataSet.Tables[0].Rows[0].Field<DateTime>("Dmarketrateason").ToString("dd-MMM-yyyy");
                        }
                    }
                    else
                        vClientBOID += "~ ";

                    return vClientBOID;
                }
                else
                    return string.Empty;        
            }
            catch (Exception ex)
            {
                // Errors are reported in the return value instead of being thrown: "-999" followed
                // by the exception message.
                return "-999" + ex.Message;
            }
        }

        /// <summary>
        /// Two paths share one APC_ClientWiseHolding object. Without NoHoldingNoTrans, the DataSet
        /// from ClientWiseHolding is returned. With it,
        /// ClientWiseNoHolding_NoTransaction_WithoutDematShare returns a single table, which is
        /// copied into a new DataSet so both paths return the same type.
        /// </summary>
        public DataSet ClientwiseHolding(Model.MainReports.HoldingReportParam vHoldingReportParam)
        {
            DataSet dataSet = null;
            APC_ClientWiseHolding obj = new APC_ClientWiseHolding();
            // The report format is passed as the enum's name. For Txt and Pdf it follows
            // IsIncludeDigital: false gives "Pdf" and true gives "Txt". So a Txt request without
            // digital content is sent as "Pdf", and a Pdf request with it as "Txt"; other types
            // keep their own name.
            string returnExcHdn = Convert.ToString(vHoldingReportParam.ReportType); 

            if (vHoldingReportParam.ReportType == Model.Settings.ReportType.Txt || vHoldingReportParam.ReportType == Model.Settings.ReportType.Pdf)
            {
                if (!vHoldingReportParam.IsIncludeDigital)
                    returnExcHdn = Convert.ToString(Model.Settings.ReportType.Pdf);
                else
                    returnExcHdn = Convert.ToString(Model.Settings.ReportType.Txt);
            }

            obj.OraConnection = (CurrentDatabase);
            DataTable dtbl;
            if (!vHoldingReportParam.NoHoldingNoTrans)
            {
                // A missing ToDate is sent as DateTime.MinValue with a false flag, and a
                // ReportType of None blanks the branch and family codes. FromDate.Value throws
                // InvalidOperationException when FromDate is empty. PrinterFriendlyPDF also
                // travels as its own boolean argument.
                dataSet = obj.ClientWiseHolding
                    (user.LoginName,
                    EncryptionUtility.Decrypt(user.Password),
                    user.DataString,
                    vHoldingReportParam.FromDate.Value,
                    (vHoldingReportParam.ToDate== null ? DateTime.MinValue : vHoldingReportParam.ToDate.Value),
                    (vHoldingReportParam.ToDate == null ? false : true),
                    vHoldingReportParam.EntireClient,
                    vHoldingReportParam.ReportType == Model.Settings.ReportType.None ? string.Empty : vHoldingReportParam.BranchCode,
                    vHoldingReportParam.ReportType == Model.Settings.ReportType.None ? string.Empty : vHoldingReportParam.FromFamilyCode,                    
                    vHoldingReportParam.ReportType == Model.Settings.ReportType.None ? string.Empty : vHoldingReportParam.ToFamilyCode,
                    vHoldingReportParam.GroupCode,
                    vHoldingReportParam.UDSClients,
                    vHoldingReportParam.FromName,
                    vHoldingReportParam.ToName,
                    vHoldingReportParam.FromClientCode,
                    vHoldingReportParam.ToClientCode,
                    user.FirmNumber,
                    vHoldingReportParam.SortOrder,
                    vHoldingReportParam.FinancialYear,
                    user.FiredFrom,
                    vHoldingReportParam.IsLadgerBal,
                    vHoldingReportParam.NoHolding,
                    returnExcHdn,
                   (vHoldingReportParam.ReportType == Model.Settings.ReportType.PrinterFriendlyPDF ? true : false),
                   vHoldingReportParam.IsBounceEmail,
                   Convert.ToDateTime(vHoldingReportParam.BounceEmailFromDate),
                   Convert.ToDateTime(vHoldingReportParam.BounceEmailToDate)
                    );
                // This call reports errors through the object's ClientWiseHolding_ErrorMessage
                // property rather than a ref argument; the text is forwarded when HasError
                // recognises it.
                if (ExceptionFormating.HasError(obj.ClientWiseHolding_ErrorMessage)) 
                    ExceptionFormating.SendException(obj.ClientWiseHolding_ErrorMessage);

            }
            else
            {
                dtbl = new DataTable();
                string errorMsg = string.Empty;

                // DTRANSFROMDATE, DTRANSTODATE and HoldingDate must all have values, since .Value
                // on an empty nullable throws InvalidOperationException. ClosingRateDate is
                // optional and is handled like ToDate above, as MinValue with a false flag.
                // SortOrder is cast to long for this call.
                dtbl = obj.ClientWiseNoHolding_NoTransaction_WithoutDematShare(
                    user.LoginName,
                    EncryptionUtility.Decrypt(user.Password),
                    user.DataString,
                    vHoldingReportParam.DTRANSFROMDATE.Value,
                    vHoldingReportParam.DTRANSTODATE.Value,
                    vHoldingReportParam.HoldingDate.Value,
                    (vHoldingReportParam.ClosingRateDate==null?DateTime.MinValue: vHoldingReportParam.ClosingRateDate.GetValueOrDefault()),
                    (vHoldingReportParam.ClosingRateDate == null ? false : true),
                    vHoldingReportParam.ReportType == Model.Settings.ReportType.None ? string.Empty : vHoldingReportParam.BranchCode,
                    vHoldingReportParam.ReportType == Model.Settings.ReportType.None ? string.Empty : vHoldingReportParam.FromFamilyCode,
                    vHoldingReportParam.ReportType == Model.Settings.ReportType.None ? string.Empty : vHoldingReportParam.ToFamilyCode,
                    vHoldingReportParam.GroupCode,
                    vHoldingReportParam.UDSClients,
                    vHoldingReportParam.FromName,
                    vHoldingReportParam.ToName,
                    vHoldingReportParam.FromClientCode,
                    vHoldingReportParam.ToClientCode,
                    user.FirmNumber,
                    ((long)vHoldingReportParam.SortOrder),
                    vHoldingReportParam.FinancialYear,
                    user.FiredFrom,
                    vHoldingReportParam.IsLadgerBal, returnExcHdn,
                    vHoldingReportParam.IsBounceEmail,
                    Convert.ToDateTime(vHoldingReportParam.BounceEmailFromDate),
                    Convert.ToDateTime(vHoldingReportParam.BounceEmailToDate),
                    ref errorMsg
                    );

                if (ExceptionFormating.HasError(errorMsg)) ExceptionFormating.SendException(errorMsg);

                dataSet = new DataSet();
                // Copy adds an independent table, which avoids the exception Tables.Add raises
                // when a table already belongs to another DataSet.
                dataSet.Tables.Add(dtbl.Copy());
            }
            return dataSet;
        }

        /// <summary>
        /// Fetches client details for the screen using FromDate, the branch, family and group codes
        /// and the sort order. As elsewhere, a ReportType of None blanks the branch and family
        /// codes.
        /// </summary>
        public DataTable ClientwiseHoldingScreen(Model.MainReports.HoldingReportParam vHoldingReportParam)
        {
            DataTable dataTable = null;
            string errorMsg=string.Empty;
            APC_ClientWiseHolding obj = new APC_ClientWiseHolding();
            obj.OraConnection = (CurrentDatabase);
            dataTable =obj.ClientDetails
                        (user.LoginName,
                        EncryptionUtility.Decrypt(user.Password), 
                        user.DataString, 
                        vHoldingReportParam.FromDate.Value,
                        vHoldingReportParam.ReportType == Model.Settings.ReportType.None ? string.Empty : vHoldingReportParam.BranchCode,
                        vHoldingReportParam.ReportType == Model.Settings.ReportType.None ? string.Empty : vHoldingReportParam.FromFamilyCode,                        
                        vHoldingReportParam.ReportType == Model.Settings.ReportType.None ? string.Empty : vHoldingReportParam.ToFamilyCode,
                        vHoldingReportParam.GroupCode,
                        user.FirmNumber,
                        vHoldingReportParam.SortOrder,
                        user.FiredFrom,
                        ref errorMsg
                        );

            if (ExceptionFormating.HasError(errorMsg)) ExceptionFormating.SendException(errorMsg);
            return dataTable;
        }

        public DataTable getReportsNotes(int ReportIdentity)
        {
            DataSet dataSet = null;
            try
            {
                StringBuilder sqlSelectBuilder = new StringBuilder();
                // Returns every column of TBLNOTES for the user's firm where NCODE equals
                // ReportIdentity.
                sqlSelectBuilder.Append(" Select * From TBLNOTES ");
                sqlSelectBuilder.Append(string.Format(" Where Nfirmnumber ={0} And NCODE = {1}", user.FirmNumber,ReportIdentity));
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
