/*
 * Fetches holding reconciliation data for the user's firm through the library's reconcile class,
 * and reads back the latest holding date on which reconciliation both ran and tallied. Both
 * methods use the CurrentDatabase connection from DALBase and do not depend on each other.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;

namespace DataAccessLayer.Files
{
    public class dalTranscationHoldingComparison : DALBase
    {
        public dalTranscationHoldingComparison(Model.User.modUsers oUser) : base(oUser)
        {

        }

        public DataTable getReconcileData(Model.Files.modTranscationHoldingComparison vmodTranscationHoldingComparison)
        {
            string strErr = string.Empty;
            ldNSDLDLL.Class.Reconcile.APC_Transactions_Holding omsAPCTransactionHolding = new ldNSDLDLL.Class.Reconcile.APC_Transactions_Holding();
            // The library object has no connection of its own, so it must get CurrentDatabase
            // before RecoTransactionHolding is called.
            omsAPCTransactionHolding.OraConnection = this.CurrentDatabase;
            System.Data.DataTable oReturn = omsAPCTransactionHolding.RecoTransactionHolding(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, Convert.ToDateTime(vmodTranscationHoldingComparison.DASONDATE),user.FiredFrom,
                                                                                             vmodTranscationHoldingComparison.ServerOutputPath, vmodTranscationHoldingComparison.LocalOutputPath, this.user.DBServerUserName, this.user.DBServerPassword,ref strErr);
            // The library reports problems through strErr, which is checked only after the call
            // returns. The table is passed back as the library produced it.
            if (Model.ExceptionFormating.HasError(strErr)) Model.ExceptionFormating.SendException(strErr);
            return oReturn;

        }

        public DataTable getLastRecoDate()
        {
            System.Data.DataSet oDataSet = null;
            try
            {
                System.Text.StringBuilder sbQry = new System.Text.StringBuilder();
                // max over no matching rows still yields one row, with lastDate null, so a caller
                // gets a null date rather than an empty table.
                sbQry.Append("select max(t.dholdingdate) as lastDate from tbldates t where t.crecorun='Y' and t.crecotally='Y' ");
                sbQry.AppendFormat("and t.nfirmnumber={0}", this.user.FirmNumber);
                System.Data.Common.DbCommand cmdRC = this.CurrentDatabase.GetSqlStringCommand(System.Convert.ToString(sbQry));
                oDataSet = this.CurrentDatabase.ExecuteDataSet(cmdRC);

            }
            catch (System.Exception err)
            {
                Helper.SendException(err);
            }
            return oDataSet.Tables[0];
        }
    }
}
