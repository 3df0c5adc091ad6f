/*
 * Lists the operators that have menu entries for the current firm. It also fetches rights details
 * for one or more of them through APC_UserDetails, which uses this object's database and the
 * user's decrypted credentials.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Data;
using Model;

namespace DataAccessLayer.Utility
{
    public class dalUserRightsDetails : DALBase
    {
        public dalUserRightsDetails(Model.User.modUsers modUsers)
            : base(modUsers)
        { }

        public DataTable getUserList()
        {
            DataSet ds = null;
            StringBuilder sb = new StringBuilder();
            // Unlike the other lookups this query has no try/catch, so database errors reach the
            // caller directly.
            sb.AppendFormat("Select Distinct t.Coperator From Tblmenu t Where t.Nfirmnumber = {0}", user.FirmNumber);
            sb.Append("  Order By 1 asc ");
            DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
            ds = CurrentDatabase.ExecuteDataSet(cmd);
            return ds.Tables[0];
        }



        public DataTable getUserRightsDetails(string voperator)
        {
            DataTable dtfinal = null;
            string strMessage = string.Empty;
            // A comma-separated list such as A,B becomes A','B; a null, empty or whitespace-only
            // argument becomes the empty string.
            string vuserName = string.IsNullOrWhiteSpace(voperator) ? string.Empty : voperator.Replace(",", "','");
            ldNSDLDLL.Class.Admin.APC_UserDetails userdetaills = new ldNSDLDLL.Class.Admin.APC_UserDetails();
            userdetaills.OraConnection = this.CurrentDatabase;
            dtfinal = userdetaills.UserDetails(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, 
                vuserName , user.FiredFrom, ref strMessage);
            // Error text returned through strMessage goes to SendException when HasError flags it.
            if (Model.ExceptionFormating.HasError(strMessage)) Model.ExceptionFormating.SendException(strMessage);


            return dtfinal;
        }
    }
}
