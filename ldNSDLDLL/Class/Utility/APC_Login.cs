using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Oracle.ManagedDataAccess.Client;

namespace ldNSDLDLL.Class.Utility
{
    /// <summary>
    /// The login to a firm for a financial year: the session on OraConnection is the user's; the procedure hands back
    /// what the user may do there (branch login, its branches, view-only, signatures) and the days left of the AMC.
    /// </summary>
    public class APC_Login
    {
        public APC_Login()
        {
            try
            {
                OracleClientFactory.Instance.CreateConnection().Dispose();
            }
            catch (Exception ex)
            {
                InitializeError = ex.Message;
            }
        }

        /// <summary>
        /// Why the Oracle provider the logins run through could not be loaded; empty when it was.
        /// </summary>
        public string InitializeError { get; private set; }

        public Database OraConnection { get; set; }

        public string FinancialYear { get; set; }

        public bool IsBranchLogin { get; private set; }

        public string[] UserBranchList { get; private set; }

        public bool IsViewOnlyBranch { get; private set; }

        public bool IsShowSignatureToUser { get; private set; }

        public int AMCRemainingDays { get; private set; }

        /// <summary>
        /// Whether the user may work in the firm; the procedure's message comes back in ErrorMessage.
        /// </summary>
        public bool Login(string LoginName, string Password, string DataString, string FiredFrom, int FirmNumber, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_login");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            DataSet ds = OraProcedure.ExecuteDataSet(OraConnection, dbCommand, out ErrorMessage, "cur_out_login", "cur_out_userbranches");
            if (ds == null || ds.Tables.Count < 2 || ds.Tables[0].Rows.Count == 0)
                return false;

            DataRow drLogin = ds.Tables[0].Rows[0];
            IsBranchLogin = Convert.ToString(drLogin["cbranchlogin"]) == "Y";
            IsViewOnlyBranch = Convert.ToString(drLogin["cviewonlybranch"]) == "Y";
            IsShowSignatureToUser = Convert.ToString(drLogin["cshowsignature"]) == "Y";
            AMCRemainingDays = drLogin.IsNull("namcremainingdays") ? 0 : Convert.ToInt32(drLogin["namcremainingdays"]);
            UserBranchList = new string[ds.Tables[1].Rows.Count];
            for (int i = 0; i < UserBranchList.Length; i++)
                UserBranchList[i] = Convert.ToString(ds.Tables[1].Rows[i]["cbranchcode"]);
            return true;
        }
    }
}
