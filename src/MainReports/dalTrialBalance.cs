/*
 * Trial balance data access. getTrialBalance chooses between a plain and a group-wise trial
 * balance report object, passing the user's credentials, firm, year, period and branch. It gives
 * the group-wise result the same key column names as the plain one. getTrialBalanceZoomClients
 * uses its own SQL to list the accounts with ledger postings in a period, joined to their client,
 * family and branch names, narrowed by optional branch, client and branch-login filters.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using Oracle.ManagedDataAccess.Client;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Helper;
using Model.User;

using Model;
using Model.MainReports;
using ldNSDLDLL.Class.Reports;

namespace DataAccessLayer.MainReports
{
    public sealed class dalTrialBalance : DALBase
    { 
        public dalTrialBalance(modUsers oUser):base(oUser)
        {
        }

        public DataTable getTrialBalance(DateTime vStartDate, DateTime vEndDate, string vBranchCode, bool vIsSummaryType, string vCalledFrom)
        {
            DataTable dataTable=null;
            string errorMsg = string.Empty;

            // The comparison is exact and case-sensitive: only the string "Trial" selects the
            // plain report. Any other value, including null or "trial", runs the group-wise
            // report, which takes no summary flag, so vIsSummaryType then has no effect.
            if (vCalledFrom == "Trial")
            {
                APC_TrialBalance obj = new APC_TrialBalance();
                obj.OraConnection = (CurrentDatabase);
                dataTable = obj.TrialBalance(user.LoginName,
                                EncryptionUtility.Decrypt(user.Password),
                                user.DataString,
                                  user.FirmNumber,
                                  vStartDate, vEndDate,
                                  vIsSummaryType,
                                  user.FinancialYear,
                                  vBranchCode,
                                  user.FiredFrom,
                                  ref errorMsg);

                // Error text returned by ref is forwarded to ExceptionFormating.SendException only
                // when HasError recognises it.
                if (ExceptionFormating.HasError(errorMsg)) ExceptionFormating.SendException(errorMsg);
            }
            else
            {
                APC_GroupwiseTrialBalance obj = new APC_GroupwiseTrialBalance();
                obj.OraConnection = (CurrentDatabase);
                dataTable = obj.GroupwiseTrialBalance(user.LoginName,
                                            EncryptionUtility.Decrypt(user.Password), 
                                            user.DataString,
                                            user.FirmNumber,
                                            vStartDate,
                                            vEndDate,
                                            user.FinancialYear,
                                            vBranchCode,
                                            user.FiredFrom,
                                            ref errorMsg);

                if (ExceptionFormating.HasError(errorMsg)) ExceptionFormating.SendException(errorMsg);

                // Renaming CGROUPCODE to CACCOUNTCODE and CACCOUNTGROUPTYPE to CACCOUNTNAME lets
                // code that reads the plain trial balance read group rows by the same names. A
                // null or empty result skips the rename and keeps the original column names.
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    dataTable.Columns["CGROUPCODE"].ColumnName = "CACCOUNTCODE";
                    dataTable.Columns["CACCOUNTGROUPTYPE"].ColumnName = "CACCOUNTNAME";
                }
            }
            return dataTable;
        }

        public DataTable getTrialBalanceZoomClients(FinanceReportParam vFinanceReportParam)
        {
            DataSet dataSet=null;
            try
            {
                StringBuilder sqlSelectBuilder=new StringBuilder();
                // DISTINCT applies to the whole selected row, not only the parenthesised account
                // code, so the many ledger rows for one account collapse into one row carrying its
                // names.
                sqlSelectBuilder.Append("Select Distinct (Tblgeneralacct.Caccountcode) as CCLIENTBOID, ");
                sqlSelectBuilder.Append("                Tblgeneralacct.Caccountname as CCLIENTNAME, ");
                sqlSelectBuilder.Append("                Tblgeneralacct.Cbranchcode as CBRANCHCODE, ");
                sqlSelectBuilder.Append("                Tblclmast.Cfamilycode as CFAMILYCODE, ");
                sqlSelectBuilder.Append("                Tblfamily.Cfamilyname as CFAMILYNAME, ");
                sqlSelectBuilder.Append("                Tblbrmast.Cbranchname as CBRANCHNAME");
                // Oracle (+) joins make Tblclmast and Tblfamily optional, so an account with no
                // client or family record still appears with null family columns. Tblbrmast is an
                // inner join, so an account needs a matching branch row.
                sqlSelectBuilder.Append("  From Tblledger, Tblgeneralacct, Tblclmast, Tblbrmast, Tblfamily ");
                sqlSelectBuilder.Append(" WHERE Tblledger.Nfirmnumber  = " + user.FirmNumber);
                sqlSelectBuilder.Append("   And Tblledger.Caccountcode = Tblgeneralacct.Caccountcode ");
                sqlSelectBuilder.Append("   And Tblledger.Nfirmnumber = Tblgeneralacct.Nfirmnumber ");
                sqlSelectBuilder.Append("   And Tblgeneralacct.Nfirmnumber = Tblclmast.Nfirmnumber(+) ");
                sqlSelectBuilder.Append("   And Tblgeneralacct.Caccountcode = Tblclmast.Cclientboid(+) ");
                sqlSelectBuilder.Append("   And Tblgeneralacct.Nfirmnumber = Tblbrmast.Nfirmnumber ");
                sqlSelectBuilder.Append("   And Tblgeneralacct.Cbranchcode = Tblbrmast.Cbranchcode ");
                sqlSelectBuilder.Append("   And Tblclmast.Cfamilycode = Tblfamily.Cfamilycode(+) ");
                sqlSelectBuilder.Append("   And Tblclmast.Nfirmnumber = Tblfamily.Nfirmnumber(+) ");
                // Both bounds are inclusive. Each date is written as dd/MM/yyyy text and read back
                // with the same to_date mask, so only the day, month and year of the parameters
                // take part.
                sqlSelectBuilder.Append(string.Format(" AND Tblledger.Dledgerdate   >= to_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vFinanceReportParam.FromDate)));
                sqlSelectBuilder.Append(string.Format(" AND Tblledger.Dledgerdate   <= to_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vFinanceReportParam.ToDate)));
                // The optional filters use bind placeholders, each added only when its value is
                // non-blank. The AddInParameter calls below test the same conditions, so
                // placeholders and parameters stay in step.
                if (!string.IsNullOrWhiteSpace(vFinanceReportParam.BranchCode))
                    sqlSelectBuilder.Append(" AND Tblledger.cBranchCode = :BranchCode");

                if (!string.IsNullOrWhiteSpace(vFinanceReportParam.FromClientCode))
                    sqlSelectBuilder.Append(" AND Tblledger.Caccountcode = :ClientCode");

                // For branch logins, the text GetBranchQuery returns for Tblledger is appended
                // after all other conditions.
                if (user.IsBranchLogin)
                    sqlSelectBuilder.Append(GetBranchQuery("Tblledger"));

                DbCommand cmdCounts = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlSelectBuilder));
                if (!string.IsNullOrWhiteSpace(vFinanceReportParam.BranchCode))
                    CurrentDatabase.AddInParameter(cmdCounts, ":BranchCode", DbType.String, vFinanceReportParam.BranchCode);
                if (!string.IsNullOrWhiteSpace(vFinanceReportParam.FromClientCode))
                    CurrentDatabase.AddInParameter(cmdCounts, ":ClientCode", DbType.String, vFinanceReportParam.FromClientCode);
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
