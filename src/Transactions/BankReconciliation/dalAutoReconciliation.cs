/*
 * Runs automatic bank reconciliation for the logged-in user's firm, using the CurrentDatabase and
 * user supplied by DALBase. getAutoRecoData passes the user's login, decrypted password, firm,
 * financial year and one account code to an APC_AutoBankReconciliation component, and returns that
 * component's DataSet. Before the call, Recotype converts the screen's filter text into the
 * component's enum. SaveAutoReco calls a stored procedure with a bank file name and a cash-entry
 * file name, and returns the trimmed text of its output parameter.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using Model.Transactions.BankReconciliation;
using ldNSDLDLL.Class.Transactions.BankReconciliation;
namespace DataAccessLayer.Transactions.BankReconciliation
{
    public sealed class dalAutoReconciliation : DALBase
    {
        public dalAutoReconciliation(Model.User.modUsers oUser) : base(oUser) { }

        /// <summary>
        /// Loads reconciliation rows for one account. The recotype text goes through Recotype, so
        /// any text that does not match loads every record.
        /// </summary>
        public DataSet getAutoRecoData(string accountcode, string recotype)
        {
            DataSet autoData = null;
            string result = string.Empty;
            APC_AutoBankReconciliation apcAutoReco = new APC_AutoBankReconciliation();
            // The component is given this DAL's database before the call, so it works against the
            // same connection settings as the rest of the class.
            apcAutoReco.OraConnection = this.CurrentDatabase;
            autoData = apcAutoReco.AutoBankReconciliation(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, accountcode,Recotype(recotype), user.FinancialYear, user.FiredFrom, out result);                      
            return autoData;
            
        }
        /// <summary>
        /// Matching is exact and case-sensitive, and the spellings "Unreconcilied" and
        /// "Reconcilied" must match what callers send. Any other string, including null, falls to
        /// the default branch and yields All.
        /// </summary>
        public APC_AutoBankReconciliation.ReconciliationType Recotype(string RecoString)
        { 
            switch (RecoString)
            {
                case "Unreconcilied":
                    return APC_AutoBankReconciliation.ReconciliationType.Unrecociled;
                case "Reconcilied":                   
                    return APC_AutoBankReconciliation.ReconciliationType.Recociled;
                case "All Records":
                    return APC_AutoBankReconciliation.ReconciliationType.All;
                default:
                    return APC_AutoBankReconciliation.ReconciliationType.All;
            }                       

        }

        /// <summary>
        /// Helper.BeginTran receives the prepared command and a delegate, which reads ORESULT from
        /// that command. The string the delegate returns becomes Result.
        /// </summary>
        public string SaveAutoReco(Model.Transactions.BankReconciliation.modAutoReconciliation modparam)
        {
            string Result = string.Empty;
            try
            {
                DbCommand cmd1 = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_bankautoreco");
                // ORESULT is the only output parameter, and its size of 5000 limits the result
                // text the procedure can return.
                CurrentDatabase.AddOutParameter(cmd1, "ORESULT", DbType.AnsiString, 5000);

                CurrentDatabase.AddInParameter(cmd1, "IMUACT", DbType.String, "");
                CurrentDatabase.AddInParameter(cmd1, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd1, "ICBANKCODE", DbType.String, modparam.CACCOUNTCODE);
                CurrentDatabase.AddInParameter(cmd1, "ICFILEDIRECTORY", DbType.String, user.DBFileDirectory);

                CurrentDatabase.AddInParameter(cmd1, "ICBANKFILE", DbType.String, modparam.BankFile);
                CurrentDatabase.AddInParameter(cmd1, "ICENTRYFILE", DbType.String, modparam.CashEntryFile);

                Result = Helper.BeginTran(CurrentDatabase, cmd1, delegate
                {
                    Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd1, "ORESULT"));
                    return Result;
                });
            }
            catch (Exception Ex)
            {
                Helper.SendException(Ex);
            }

            return Result.Trim();
        }


        }
}
