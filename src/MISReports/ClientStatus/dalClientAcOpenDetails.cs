/*
 * Fetches the client account opened or closed report as a DataTable. It hands the date range,
 * branch, active-client flag and the signed-in user's credentials to an external report class that
 * runs over this layer's current database connection. The report name picks which account type is
 * requested, and the message the report fills in is checked once the call returns.
 */
using System;
using System.Data;
using System.Data.Common;

namespace DataAccessLayer.MISReports.ClientStatus
{
    public class dalClientAcOpenDetails : DALBase
    {
        public dalClientAcOpenDetails(Model.User.modUsers oUser) : base(oUser) { }

        public DataTable getClientAcOpenDetails(Model.MISReports.ClientStatus.ClientAcOpenDetilsParam vClientAcOpenDetilsParam)
        {
            DataTable Dt = null;
            string MESSAGEOUT = string.Empty;

            ldNSDLDLL.Class.Reports.MIS.APC_ClientAccountOpenedClosedDetails vSys = new ldNSDLDLL.Class.Reports.MIS.APC_ClientAccountOpenedClosedDetails();

            // The report class runs on the connection this data layer already holds, so the
            // connection has to be assigned before the report call below.
            vSys.OraConnection = CurrentDatabase;

            // Only ClientAcOpenedDetails selects Opened; any other report name falls through to
            // Closed. FromDate and ToDate go through Convert.ToDateTime, so a value that cannot be
            // converted throws here before the report runs. The password is encrypted before it is
            // passed on.
            Dt = vSys.ClientAccountOpenedClosedDetails(user.LoginName, Model.Helper.EncryptionUtility.Encrypt(user.Password),
                                                       user.DataString, user.FirmNumber, Convert.ToDateTime(vClientAcOpenDetilsParam.FromDate),
                                                       Convert.ToDateTime(vClientAcOpenDetilsParam.ToDate), vClientAcOpenDetilsParam.BranchCode,
                                                       vClientAcOpenDetilsParam.bIsActiveClient, vClientAcOpenDetilsParam.ReportName == Model.Settings.ReportName.ClientAcOpenedDetails
                                                       ? ldNSDLDLL.Class.Reports.MIS.APC_ClientAccountOpenedClosedDetails.AccountType.Opened :
                                                       ldNSDLDLL.Class.Reports.MIS.APC_ClientAccountOpenedClosedDetails.AccountType.Closed, user.FiredFrom, ref MESSAGEOUT);

            // The report's outcome message comes back through the ref argument, and HasError
            // decides whether it is forwarded to SendException before Dt is returned.
            if (Model.ExceptionFormating.HasError(MESSAGEOUT)) Model.ExceptionFormating.SendException(MESSAGEOUT);

            return Dt;
        }
    }
}
