/*
 * Supports manual bank reconciliation for the logged-in user's firm. getBankDetails lists the
 * firm's bank accounts. getRecoData passes the chosen account, a clearance date, a month and a
 * filter to an APC_ManualBankReconciliation component and returns its DataSet. saveManualReco
 * passes a file name and the user's file directory to a stored procedure and returns its trimmed
 * result message. Recotype maps filter text to the component's enum, and it expects different
 * spellings from the automatic reconciliation class.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using Model.User;
using Model.Transactions.BankReconciliation;
using ldNSDLDLL.Class.Transactions.BankReconciliation;

namespace DataAccessLayer.Transactions.BankReconciliation
{
   public class dalManualReconcilation : DALBase
    {
       public dalManualReconcilation(Model.User.modUsers user) : base(user) { }

        /// <summary>
        /// Returns distinct pairs of account code and trimmed account name for accounts in the
        /// BANKACCTS group. The firm number is formatted directly into the SQL text rather than
        /// bound as a parameter.
        /// </summary>
        public DataTable getBankDetails()
        {
            DataSet dt = null;
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.Append("Select Distinct Caccountcode, Trim(Caccountname) As Caccountname ");
                sb.Append(" From Tblgeneralacct ");
                sb.AppendFormat("Where Nfirmnumber = {0}", user.FirmNumber);
                sb.Append(" And Cgroupcode = 'BANKACCTS'");
                DbCommand objCommand1 = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                dt = CurrentDatabase.ExecuteDataSet(objCommand1);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }

            return dt.Tables[0];

        }



        /// <summary>
        /// modParam.DCLEARANCEDATE goes through Convert.ToDateTime, so it must be convertible to a
        /// date or the call throws before the component runs. The component writes its message into
        /// Errormsg, but only the DataSet is returned.
        /// </summary>
        public DataSet getRecoData(modManualReco modParam)
        {
            DataSet dt = null;
            string Errormsg = string.Empty;
            APC_ManualBankReconciliation apcManualReco = new APC_ManualBankReconciliation();
            // The component is handed this DAL's database so it uses the same connection settings.
            apcManualReco.OraConnection = this.CurrentDatabase;           
            dt = apcManualReco.ManualBankReconciliation(
                user.LoginName,
                Model.Helper.EncryptionUtility.Decrypt(user.Password),
                user.DataString,
                user.FirmNumber,
                Convert.ToDateTime(modParam.DCLEARANCEDATE),
                modParam.CACCOUNTCODE,
                modParam.NMONTH,                
                Recotype(modParam.CRECOTYPE),
                user.FinancialYear,
                user.FiredFrom, 
                out Errormsg);           

            return dt;

        }
        /// <summary>
        /// Matching is exact and case-sensitive on "UnReconciled", "Reconciled" and "All". Any
        /// other value, including null, also gives All, so the "All" case and the default produce
        /// the same result.
        /// </summary>
        public APC_ManualBankReconciliation.ReconciliationType Recotype(string RecoString) 
        { 
            switch (RecoString)
            {
                case "UnReconciled":
                    return APC_ManualBankReconciliation.ReconciliationType.Unrecociled;
                case "Reconciled":
                    return APC_ManualBankReconciliation.ReconciliationType.Recociled;
                case "All":
                    return APC_ManualBankReconciliation.ReconciliationType.All;
                default:
                    return APC_ManualBankReconciliation.ReconciliationType.All;
            }
                       
        }

        /// <summary>
        /// The procedure receives the file name and the user's DBFileDirectory as separate
        /// parameters. Helper.BeginTran runs the command, and the delegate reads ORESULT from it
        /// after it runs.
        /// </summary>
        public string saveManualReco(string FileName)
        {
            string result = string.Empty;
            try
            {
                DbCommand cmd1 = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Bankmanualreco");
                CurrentDatabase.AddOutParameter(cmd1, "ORESULT", DbType.AnsiString, 5000);

                CurrentDatabase.AddInParameter(cmd1, "IUACT", DbType.String, "");
                CurrentDatabase.AddInParameter(cmd1, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);                
                CurrentDatabase.AddInParameter(cmd1, "ICFILENAME", DbType.String, FileName);               
                CurrentDatabase.AddInParameter(cmd1, "ICDIRECTORY", DbType.String, user.DBFileDirectory);

                result = Helper.BeginTran(CurrentDatabase, cmd1, delegate
                {
                    result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd1, "ORESULT"));
                    return result;
                });
            }
            catch (Exception Ex)
            {
                Helper.SendException(Ex);
            }

            return result.Trim();
        }

    }
}
