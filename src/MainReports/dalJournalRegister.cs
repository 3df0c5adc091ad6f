/*
 * Journal register data access. getJournalRegister passes the signed-in user's credentials, firm
 * and year to an APC_JournalRegister report object, along with the criteria's date range, branch
 * and voucher-code range, and returns the table it builds. The numeric filter is first translated
 * through getJVFilter. getJournalCodes runs its own SQL to list the JV voucher numbers in the
 * ledger for the user's firm and financial year.
 */
using System;
using System.Data;
using System.Data.Common;

using Oracle.ManagedDataAccess.Client;
using Microsoft.Practices.EnterpriseLibrary.Data;

using Model;
using Model.MainReports;
using Model.Helper;
using Model.User;
using ldNSDLDLL.Class.Reports;

namespace DataAccessLayer.MainReports
{
   public class dalJournalRegister:DALBase
    {
       public dalJournalRegister(modUsers _CurrentUser) : base(_CurrentUser) 
       { }

        /// <summary>
        /// Error text comes back through the ref errorMsg argument rather than as an exception. It
        /// goes to ExceptionFormating.SendException when HasError recognises it, and the table from
        /// the report call is returned as is.
        /// </summary>
        public DataTable getJournalRegister(modJournalRegisterCriteria _modJournalRegisterCriteria)
        {
            DataTable dataTable =null;
            string errorMsg = string.Empty;
            APC_JournalRegister obj=new APC_JournalRegister();
            // The report object gets this instance's CurrentDatabase before the call that reads
            // from it.
            obj.OraConnection = (CurrentDatabase);
            dataTable =obj.JournalRegister(user.LoginName,
                                        EncryptionUtility.Decrypt(user.Password),
                                        user.DataString,
                                        user.FirmNumber,
                                        Convert.ToDateTime(_modJournalRegisterCriteria.DFROMJVDATE),         
                                        Convert.ToDateTime(_modJournalRegisterCriteria.DTOJVDATE),
                                        user.FinancialYear,
                                        _modJournalRegisterCriteria.BranchCode,
                                        _modJournalRegisterCriteria.CFROMJVCODE,
                                        _modJournalRegisterCriteria.CTOJVCODE,
                                        getJVFilter(_modJournalRegisterCriteria.NJVFILTER),
                                        _modJournalRegisterCriteria.NSORTORDER,
                                        user.FiredFrom,
                                        ref errorMsg
                                        );

            if (ExceptionFormating.HasError(errorMsg)) ExceptionFormating.SendException(errorMsg);
            return dataTable;
        }

        /// <summary>
        /// Maps the criteria's numeric filter onto the report enum: 0 to 4 select All, SingleSided,
        /// ForeignCurrencyTransactions, MasterEntries and OpeningEntries in that order. Any other
        /// number, for example 7 or -1, falls back to All.
        /// </summary>
        public APC_JournalRegister.JournalRegisterType getJVFilter(int JVFilter)
        {
            switch (JVFilter)
            {
                case 0: return APC_JournalRegister.JournalRegisterType.All;

                case 1: return APC_JournalRegister.JournalRegisterType.SingleSided;

                case 2: return APC_JournalRegister.JournalRegisterType.ForeignCurrencyTransactions;

                case 3: return APC_JournalRegister.JournalRegisterType.MasterEntries;

                case 4: return APC_JournalRegister.JournalRegisterType.OpeningEntries;

                default:return APC_JournalRegister.JournalRegisterType.All;
            }
        }

        public DataTable getJournalCodes()
        {
            DataSet dataSet = null;
            string sqlSelectString = string.Empty;
            // DISTINCT collapses the ledger rows that share a voucher number into one row each;
            // with no ORDER BY, the rows come back in whatever order the database returns them.
            sqlSelectString = string.Format(@"select distinct (t.cledgervouchernumber) as JVNumber 
                       from tblledger t 
                       where t.cfinancialyear = '{0}' 
                       and t.cledgervouchernumber like 'JV%' 
                       and t.nfirmnumber = {1}", user.FinancialYear, user.FirmNumber);

            DbCommand cmdCounts = CurrentDatabase.GetSqlStringCommand(sqlSelectString);
            dataSet = CurrentDatabase.ExecuteDataSet(cmdCounts);

            return dataSet.Tables[0];
        }
    }
}
