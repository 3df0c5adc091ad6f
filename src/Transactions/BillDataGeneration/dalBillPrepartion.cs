/*
 * Supplies the checks and calls behind bill preparation for the logged-in user's firm. Query
 * methods read the latest bill date, the gap between a bill date and the lock date for the
 * financial year, whether a date falls inside an existing bill period, whether a date has
 * transaction records or is a holiday, and which date and Cisincode pairs have no market rate.
 * SetMissingClosingRate passes a file name to a closing-rate stored procedure.
 * GetBillPreparationDetails and GetObligationBillDetails hand the user's credentials and bill
 * options to an APC_BillGeneration component. The firm number and dates are formatted into the
 * SQL, while the financial year is bound as a parameter.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Transactions.BillDataGeneration;
using ldNSDLDLL.Class.Transactions.Bill;
using System.IO;

namespace DataAccessLayer.Transactions.BillDataGeneration
{
    public class dalBillPrepartion : DALBase
    {
        public dalBillPrepartion(Model.User.modUsers oUser) : base(oUser) { }

        /// <summary>
        /// Aggregating with max over no rows still yields one row, so the result always has a
        /// single cell, and it holds DBNull when the firm has no bills. The try only guards
        /// building the string, so database errors from the query propagate to the caller.
        /// </summary>
        public DataTable GetLastBillDate()
        {
            StringBuilder sbTransactions = new StringBuilder();
            DataSet dtTransactions = null;

            try
            {
                sbTransactions.AppendFormat("Select max(dbilldate) From tblbillsummary Where Nfirmnumber = {0}", user.FirmNumber);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            DbCommand cmdSql1 = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbTransactions));
            dtTransactions = CurrentDatabase.ExecuteDataSet(cmdSql1);
            return dtTransactions.Tables[0];
        }

        /// <summary>
        /// dLockDate is the given bill date minus the lock row's DBILLDATE, counted in days by
        /// Oracle date arithmetic. A bill date 10 days after the lock date gives 10, and an earlier
        /// bill date gives a negative number. No rows come back if the firm has no lock for the
        /// year.
        /// </summary>
        public DataTable GetCheckLockedBillDate(DateTime vBillDate )
        {
            StringBuilder sbTransactions = new StringBuilder();
            DataSet dtTransactions = null;

            try
            {
                sbTransactions.AppendFormat("Select TO_DATE('{0}', 'dd/MM/yyyy') - DBILLDATE As dLockDate ", string.Format("{0:dd/MM/yyyy}", vBillDate));
                sbTransactions.AppendFormat("From TBLLOCKDETAILS Where NFIRMNUMBER = {0} ", user.FirmNumber);
                sbTransactions.Append("And CFINANCIALYEAR = :CFINANCIALYEAR ");             
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            DbCommand cmdSql1 = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbTransactions));
            // The placeholder is written as :CFINANCIALYEAR in the SQL, while the parameter is
            // added by its bare name after the command is created.
            CurrentDatabase.AddInParameter(cmdSql1, "CFINANCIALYEAR", DbType.String, user.FinancialYear);
            dtTransactions = CurrentDatabase.ExecuteDataSet(cmdSql1);
            return dtTransactions.Tables[0];
        }

        /// <summary>
        /// Between is inclusive, so a date equal to a period's start or end date counts as covered.
        /// The single Count(*) cell is 0 when no bill period contains the date.
        /// </summary>
        public DataTable GetCheckExistingBill(DateTime vBillDate)
        {
            StringBuilder sbTransactions = new StringBuilder();
            DataSet dtTransactions = null;

            try
            {
                sbTransactions.Append("Select Count(*) from tblbillsummary ");
                sbTransactions.AppendFormat("Where nfirmnumber = {0} ", user.FirmNumber);
                sbTransactions.AppendFormat("And to_date('{0}','dd/MM/yyyy') Between dstarttransactiondate And dendtransactiondate", string.Format("{0:dd/MM/yyyy}", vBillDate));
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            DbCommand cmdSql1 = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbTransactions));
            dtTransactions = CurrentDatabase.ExecuteDataSet(cmdSql1);
            return dtTransactions.Tables[0];
        }

        public DataTable GetBillPreparationDetails(BillPreparationParam vBillPreparationParam, out string vReturnMessage)
        {
            DataTable dtBillTransactions = null;
            // The chained assignment sets both the local message and the out parameter to empty
            // before the component runs.
            string cErrorMessage = vReturnMessage = string.Empty;
            APC_BillGeneration objBillGeneration = new APC_BillGeneration();
            objBillGeneration.OraConnection = this.CurrentDatabase;
            dtBillTransactions = objBillGeneration.BillGeneration(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password),
                                                                user.DataString, user.FirmNumber, Convert.ToDateTime(vBillPreparationParam.FromDate), vBillPreparationParam.nBillFrequency, user.FinancialYear,
                                                                vBillPreparationParam.bStOnNet, vBillPreparationParam.bIsBSDA, user.FiredFrom, vBillPreparationParam.cServerOutputPath, vBillPreparationParam.cLocalOutputPath,
                                                                user.DBServerUserName, user.DBServerPassword, out cErrorMessage);

            vReturnMessage = cErrorMessage;

            // Each call appends "Bill Error : " and the message to a file named BillError in the
            // application base directory, even when the message is empty. No line break is added
            // between entries.
            File.AppendAllText(System.AppDomain.CurrentDomain.BaseDirectory + "BillError", "Bill Error : " + cErrorMessage);
            return dtBillTransactions;
        }

        /// <summary>
        /// Returns a table with Date, YN and Dec columns for one date. If Tbltrandates has no row
        /// for that firm and date, the table gets one row: the date as dd/MM/yyyy, then "Yes" and
        /// the holiday description, or "No" and an empty string. If a transaction row exists, the
        /// table comes back empty.
        /// </summary>
        public DataTable GetMissingTranDates(DateTime vFromDate)
        {
            StringBuilder sbTransactions = new StringBuilder();
            DataSet dtTransactions = null;
            DataTable dtHoliday = null;
            DataTable dtdate = new DataTable();
            dtdate.Columns.Add("Date");
            dtdate.Columns.Add("YN");
            dtdate.Columns.Add("Dec");

            try            
            {
                sbTransactions.AppendFormat("Select Distinct Dtrandate From Tbltrandates Where Nfirmnumber = {0} ", user.FirmNumber);
                sbTransactions.AppendFormat("And Dtrandate = to_date('{0}','dd/MM/yyyy')", string.Format("{0:dd/MM/yyyy}", vFromDate));
                
                DbCommand cmdSql1 = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbTransactions));
                dtTransactions = CurrentDatabase.ExecuteDataSet(cmdSql1);   
                                 
                    if (dtTransactions!=null && dtTransactions.Tables[0].Rows.Count == 0)
                    {

                        // Only the first holiday row's description is used when several rows match
                        // the date.
                        dtHoliday = GetCheckHoliday(vFromDate);
                        dtHoliday.TableName = "tblHoliday";
                        if (dtHoliday.Rows.Count > 0)
                        {
                            dtdate.Rows.Add ( new object[] { vFromDate.ToString("dd/MM/yyyy"), "Yes" ,dtHoliday.Rows[0][0]});
                        }
                        else
                        {
                            dtdate.Rows.Add(new object[] { vFromDate.ToString("dd/MM/yyyy"), "No", string.Empty});
                        }                        
                        return dtdate;
                    }
                    else if (dtTransactions == null)
                   {
                       dtTransactions = new DataSet();                       

                       dtHoliday = GetCheckHoliday(vFromDate);
                       dtHoliday.TableName = "tblHoliday";
                       if (dtHoliday.Rows.Count > 0)
                       {
                           dtdate.Rows.Add(new object[] { vFromDate.ToString("dd/MM/yyyy"), "Yes", dtHoliday.Rows[0][0] });                           
                       }
                       else
                       {
                           dtdate.Rows.Add(new object[] { vFromDate.ToString("dd/MM/yyyy"), "No", string.Empty });
                       }
                       return dtdate;
                   }
                   else
                   {
                       return dtdate;
                   }
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
                return dtdate;
            }                       
        }

        /// <summary>
        /// Returns Cholidaydescription rows for the firm and date. The result is empty when the
        /// date is not a holiday.
        /// </summary>
        public DataTable GetCheckHoliday(DateTime vFromDate)
        {
            StringBuilder sbTransactions = new StringBuilder();
            DataSet dtTransaction = null;

            try
            {
                sbTransactions.AppendFormat("Select Cholidaydescription From Tblholiday Where Nfirmnumber = {0}", user.FirmNumber);
                sbTransactions.AppendFormat("And Dholidaydate = to_date('{0}','dd/MM/yyyy')", string.Format("{0:dd/MM/yyyy}", vFromDate));
                
                DbCommand cmdSql1 = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbTransactions));
                dtTransaction = CurrentDatabase.ExecuteDataSet(cmdSql1);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
           
            return dtTransaction.Tables[0];

        }

        /// <summary>
        /// Lists distinct pairs of transaction date and Cisincode within the inclusive date range
        /// that have no Tblmarkethistory row for that code on that date, each with a ClosingRate of
        /// 0. Holidays of the firm in the current financial year are excluded. For example, a code
        /// traded on two non-holiday dates with a market rate on only one of them yields one row.
        /// </summary>
        public DataTable GetMissingClosingRate(DateTime vFromDate, DateTime vToDate)
        {
            StringBuilder sbClosingRate = new StringBuilder();
            DataSet dtTransactions = null;

            try
            {
                sbClosingRate.Append("Select Distinct Tbltrnhistory.Dtransactiondate, Tbltrnhistory.Cisincode, 0 As ClosingRate");
                sbClosingRate.Append("  From Tbltrnhistory ");
                sbClosingRate.AppendFormat(" Where Nfirmnumber = {0} ", user.FirmNumber);
                // Rows carrying the fixed Cisincode literal are the charge rows read by
                // dalAdditionalCharges, and they are excluded here.
                sbClosingRate.Append("   And Tbltrnhistory.Cisincode != 'XXXXXXXXXXXX' ");
                sbClosingRate.Append("   And Not Exists ");
                sbClosingRate.Append(" (Select 'X' ");
                sbClosingRate.Append("          From Tblmarkethistory ");
                sbClosingRate.Append("         Where Tblmarkethistory.Cisincode = Tbltrnhistory.Cisincode ");
                sbClosingRate.Append("           And Tbltrnhistory.Dtransactiondate = ");
                sbClosingRate.Append("               Tblmarkethistory.Dmarketrateason) ");
                sbClosingRate.AppendFormat("   And Dtransactiondate >= to_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vFromDate));
                sbClosingRate.AppendFormat("   And Dtransactiondate <= to_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vToDate));
                sbClosingRate.Append("   And Not Exists ");
                sbClosingRate.Append(" (Select 'Y' ");
                sbClosingRate.Append("          From Tblholiday ");
                sbClosingRate.Append("         Where Tbltrnhistory.Nfirmnumber = Tblholiday.Nfirmnumber ");
                sbClosingRate.Append("           And Tbltrnhistory.Dtransactiondate = Dholidaydate ");
                sbClosingRate.AppendFormat("           And Tblholiday.Nfirmnumber = {0} ", user.FirmNumber);
                sbClosingRate.Append("           And Cfinancialyear = :CFINANCIALYEAR) ");
                // Order By 1 sorts by the first selected column, the transaction date.
                sbClosingRate.Append(" Order By 1 ");             

                DbCommand cmdSql1 = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbClosingRate));
                CurrentDatabase.AddInParameter(cmdSql1, "CFINANCIALYEAR", DbType.String, user.FinancialYear);
                dtTransactions = CurrentDatabase.ExecuteDataSet(cmdSql1);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dtTransactions.Tables[0];
        }

        /// <summary>
        /// Unlike the other save methods, this one has no try/catch, so database errors reach the
        /// caller. The trimmed oresult text is returned after Helper.BeginTran runs the procedure.
        /// </summary>
        public string SetMissingClosingRate(string vFileName)
        {
            string mResult = string.Empty;

            DbCommand cmd1 = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_CLOSINGRATES");
            CurrentDatabase.AddOutParameter(cmd1, "oresult", System.Data.DbType.AnsiString, 5000);
            CurrentDatabase.AddInParameter(cmd1, "imuact", System.Data.DbType.AnsiString, string.Empty);
            CurrentDatabase.AddInParameter(cmd1, "infirmnumber", System.Data.DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd1, "icfilename", System.Data.DbType.AnsiString, vFileName);
            CurrentDatabase.AddInParameter(cmd1, "icfiledirectory", System.Data.DbType.AnsiString, user.DBFileDirectory);

            mResult = Helper.BeginTran(CurrentDatabase, cmd1, delegate
            {
                mResult = Convert.ToString(CurrentDatabase.GetParameterValue(cmd1, "oresult"));
                return mResult;
            });

            return mResult.Trim();
        }

        /// <summary>
        /// Works like GetBillPreparationDetails but calls ObligatedBill and also passes
        /// CCLIENTBOID. It does not append anything to the BillError file.
        /// </summary>
        public DataTable GetObligationBillDetails(BillPreparationParam vBillPreparationParam, out string vReturnMessage)
        {
            DataTable dtBillTransactions = null;
            string cErrorMessage = vReturnMessage = string.Empty;
            APC_BillGeneration objBillGeneration = new APC_BillGeneration();
            objBillGeneration.OraConnection = this.CurrentDatabase;
            dtBillTransactions = objBillGeneration.ObligatedBill(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password),
                                                                user.DataString, user.FirmNumber, Convert.ToDateTime(vBillPreparationParam.FromDate), vBillPreparationParam.nBillFrequency, user.FinancialYear,
                                                                vBillPreparationParam.bStOnNet, vBillPreparationParam.bIsBSDA, vBillPreparationParam.CCLIENTBOID, user.FiredFrom,vBillPreparationParam.cServerOutputPath, vBillPreparationParam.cLocalOutputPath,
                                                                user.DBServerUserName, user.DBServerPassword, out cErrorMessage);
            vReturnMessage = cErrorMessage;
            return dtBillTransactions;
        }
    }
}
