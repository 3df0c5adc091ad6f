/*
 * Fetches remat ageing analysis for a date range. The settings-level register type is translated
 * into the report's own request type. The report runs on the current database connection with the
 * user's credentials, firm and the number of previous days from the parameter object. Any returned
 * error text is raised through the exception formatter.
 */
using System;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;
using ldNSDLDLL.Class.Reports.MIS;
using Model.User;

namespace DataAccessLayer.MISReports
{
    public class dalRematAgeingAnalysis : DALBase
    {
        public dalRematAgeingAnalysis(Model.User.modUsers oUser)
            : base(oUser)
        {
        }

        public DataTable getRematAgeingDetails(Model.MISReports.modRematAgeingAnalysisParam vmodRematAgeing)
        {
            DataTable tbl = new DataTable();
            string strError = string.Empty;

            APC_RematAgeingAnalysis objRemat = new APC_RematAgeingAnalysis();
            objRemat.OraConnection = this.CurrentDatabase;
            // Confirmed, Pending and Rejected map to the report's matching request types, and any
            // other register type becomes All. The four empty strings and the trailing false are
            // passed as fixed values.
            tbl = objRemat.RematAgeingAnalysis(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString,
                user.FirmNumber, Convert.ToDateTime(vmodRematAgeing.FromDate), Convert.ToDateTime(vmodRematAgeing.ToDate),
                (vmodRematAgeing.RematRegisterType == Model.Settings.RematRegisterType.Confirmed ? APC_RematAgeingAnalysis.RematRequestType.Confirmed
                : vmodRematAgeing.RematRegisterType == Model.Settings.RematRegisterType.Pending ? APC_RematAgeingAnalysis.RematRequestType.Pending
                : vmodRematAgeing.RematRegisterType == Model.Settings.RematRegisterType.Rejected ? APC_RematAgeingAnalysis.RematRequestType.Rejected
                : APC_RematAgeingAnalysis.RematRequestType.All), vmodRematAgeing.IPREVIOUSDAYS, "", "", "", "", user.FiredFrom, ref strError, false);

            if (Model.ExceptionFormating.HasError(strError)) Model.ExceptionFormating.SendException(strError);
            return tbl;
        }

    }
}
