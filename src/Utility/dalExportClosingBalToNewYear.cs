/*
 * Supports carrying closing balances of a firm's accounts into a new financial year. One query
 * sums each branch and account's ledger balance for the current year, leaving out the income and
 * expense groups. Two lookups list the non-DP accounts and check whether the new year already
 * exists in tblsetup. SaveClosingBal passes the years, the opening date and an adjustment account
 * to a stored procedure and returns its trimmed message.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Utility;
using Model.User;
namespace DataAccessLayer.Utility
{
    public class dalExportClosingBalToNewYear : DALBase
    {
        public dalExportClosingBalToNewYear(Model.User.modUsers user) : base(user)
        {
        }

        /// <summary>
        /// Returns one row per branch and account for the user's firm and current financial year,
        /// ordered by branch and then account code.
        /// </summary>
        public DataTable getExportClosingBalDetails()
        {
            StringBuilder sqlCommand = new StringBuilder();
            DataSet ds = null;
            try
            {                

                sqlCommand.Append(" SELECT tblledger.cbranchcode,");
                sqlCommand.Append(" tblledger.caccountcode, tblgeneralacct.caccountname,");
                // The balance is debits minus credits: debits of 500 and credits of 200 give 300,
                // and a credit-heavy account comes out negative.
                sqlCommand.Append(" SUM(nledgerdebitamt - nledgercreditamt) As nBalance");
                sqlCommand.Append(" FROM tblledger, tblgeneralacct ");
                sqlCommand.Append(string.Format(" WHERE tblledger.nfirmnumber = {0} AND tblledger.cfinancialyear = '{1}' ",user.FirmNumber,user.FinancialYear));
                sqlCommand.Append(" AND tblledger.nfirmnumber = tblgeneralacct.nfirmnumber ");
                sqlCommand.Append("  AND tblledger.caccountcode = tblgeneralacct.caccountcode ");
                // Accounts in the EXPENSES and INCOME groups are left out, so only the remaining
                // groups are listed.
                sqlCommand.Append("  AND tblgeneralacct.cgroupcode NOT IN ('EXPENSES', 'INCOME') ");
                sqlCommand.Append(" GROUP BY tblledger.cbranchcode, tblledger.caccountcode, tblgeneralacct.caccountname ");
                sqlCommand.Append(" ORDER BY tblledger.cbranchcode, tblledger.caccountcode ");                

                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlCommand));

                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

       

        /// <summary>
        /// Returns every column of the firm's general accounts whose cdpaccount is 'N'.
        /// </summary>
        public DataTable getAllAccountCode()
        {

            DataSet ds = null;
            try
            {
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(string.Format("SELECT * FROM tblgeneralacct where cdpaccount='N' and nfirmnumber={0}", user.FirmNumber));
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }


        /// <summary>
        /// Returns the tblsetup row for the firm and the given year; an empty table means that year
        /// has no setup row.
        /// </summary>
        public DataTable getFinancialYear(string NewFinancialYear)
        {
            DataSet ds = null;
            try
            {
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(string.Format("select cfinancialyear from tblsetup where nfirmnumber={0} and cfinancialyear=:newFinancialYear", user.FirmNumber));
                CurrentDatabase.AddInParameter(dbCommand, "newFinancialYear", DbType.AnsiString, NewFinancialYear);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

         #region InsertUpdate

        /// <summary>
        /// Runs dpnsdl.Sp_Opbalimpexp to carry balances from user.FinancialYear into
        /// NEWFINANCIALYEAR, with CAccountCode as the balance adjustment account.
        /// </summary>
        public string SaveClosingBal(Model.Utility.modExportClientDetails vmodExportClient)
        {
            string result = string.Empty;
            try
            {
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Opbalimpexp");
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.String, "");
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "ICFINYEAR", DbType.String, user.FinancialYear);
                CurrentDatabase.AddInParameter(cmd, "ICNEWFINYEAR", DbType.String, vmodExportClient.NEWFINANCIALYEAR);
                // The opening date is sent as dd/MM/yyyy text rather than a date value.
                CurrentDatabase.AddInParameter(cmd, "IDOPDATE", DbType.String, vmodExportClient.OPENINGDATE.ToString("dd/MM/yyyy"));
                CurrentDatabase.AddInParameter(cmd, "ICBALADJACCT", DbType.String, vmodExportClient.CAccountCode);
               
                // The callback reads ORESULT; if anything throws first, result keeps its empty
                // start value unless the callback already set it, and the caller gets that
                // trimmed.
                result = Helper.BeginTran(CurrentDatabase, cmd, () =>
                {
                    result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
                    return result;
                });
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }

            return result.Trim();
        }


        #endregion
    }


}
