/*
 * Fetches pledge status for a date range by calling the pledge status report on the current
 * database connection with the user's credentials and DPID. Any returned error text is raised
 * through the exception formatter.
 */
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using ldNSDLDLL.Class.Reports.MIS;
using Model.User;


namespace DataAccessLayer.MISReports
{
    public class dalPledgeReport : DALBase
    {
        public dalPledgeReport(modUsers oUser) : base(oUser)
        {

        }

        public DataTable getPledgeReport(Model.MISReports.modpledgeReport vpledgeReport)
        {
            APC_PledgeStatus pledgeStatusObj = new APC_PledgeStatus();
            pledgeStatusObj.OraConnection = this.CurrentDatabase;
            DataTable tbl = new DataTable();
            string strError = string.Empty;

            // The dates are passed as they are, without Convert.ToDateTime, and the status
            // argument is always "All".
            tbl = pledgeStatusObj.PledgeStatus(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString,
                     user.FirmNumber, vpledgeReport.FromDate, vpledgeReport.ToDate, "All", user.DPID, user.FiredFrom, ref strError);

            if (Model.ExceptionFormating.HasError(strError)) Model.ExceptionFormating.SendException(strError);
            return tbl;

        }

    }
}
