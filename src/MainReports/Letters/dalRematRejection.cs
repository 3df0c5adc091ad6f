/*
 * Supplies data for remat rejection letters. One method runs the remat ageing analysis from the
 * ldNSDLDLL library with the request type fixed to Rejection. A second method reads client address
 * lines from TBLCLDETAILS for a caller-built BOID condition. Both take the firm number and login
 * details from the user held by DALBase and run against CurrentDatabase. They share no other state
 * and can be called in either order.
 */
using ldNSDLDLL.Class.Reports.MIS;
using Model;
using Model.Helper;
using Model.MainReports.Letters;
using Model.User;
using System;
using System.Data;
using System.Text;

namespace DataAccessLayer.MainReports.Letters
{
    public sealed class dalRematRejection : DALBase
    {
        public dalRematRejection(modUsers oUser)
            : base(oUser)
        {
        }

        public DataTable getRematRejectionDetails(RematRejectionParam vmodRematRejection)
        {
            DataTable oRematRejection = new DataTable();
            String strErr = string.Empty;

            // Connection
            APC_RematAgeingAnalysis outward = new APC_RematAgeingAnalysis();
            // The library object runs its own queries, so it must be given the current connection
            // before RematAgeingAnalysis is called. The user's password is passed to it decrypted.
            outward.OraConnection = CurrentDatabase;

            // Executing Method
            oRematRejection = outward.RematAgeingAnalysis(
                    user.LoginName,
                    EncryptionUtility.Decrypt(user.Password),
                    user.DataString,
                    user.FirmNumber,
                    Convert.ToDateTime(vmodRematRejection.FromDate),
                    Convert.ToDateTime(vmodRematRejection.ToDate),
                    APC_RematAgeingAnalysis.RematRequestType.Rejection,
                    0,
                    vmodRematRejection.FromRtaIsinDrnCode,
                    vmodRematRejection.ToRtaIsinDrnCode,
                    vmodRematRejection.FromRtaIsinName,
                    vmodRematRejection.ToRtaIsinName,
                    user.FiredFrom,
                    ref strErr, false);

            // Errors come back through the ref string rather than as exceptions, so this check is
            // needed. Any error text is handed to ExceptionFormating.SendException.
            if (ExceptionFormating.HasError(strErr))
                ExceptionFormating.SendException(strErr);

            return oRematRejection;
        }

        /// <summary>
        /// To Get From The Client Address Detail Report
        /// </summary>
        /// <param name="vDematBoids"></param>
        /// <returns></returns>
        public DataTable getClientAddressDetails(String vDematBoids)
        {
            DataSet dstMain = null;
            StringBuilder sbQuery = new StringBuilder();

            try
            {
                sbQuery.Append(" SELECT  CCLIENTBOID as BOID, CCLIENTADDRESS1, CCLIENTADDRESS2, ");
                sbQuery.Append(" CCLIENTADDRESS3, CCLIENTADDRESS4, CCLIENTPINCODE");
                sbQuery.Append(" FROM TBLCLDETAILS  "); 
                sbQuery.Append(String.Format("WHERE NFIRMNUMBER = {0} ", user.FirmNumber));

                // vDematBoids is appended unchanged inside parentheses after the firm filter, so
                // it must be a complete SQL condition. When it is null or blank, every address row
                // for the firm is returned.
                if (!String.IsNullOrWhiteSpace(vDematBoids))
                    sbQuery.Append(String.Format(" And ({0})", vDematBoids));

                var sqlCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                dstMain = CurrentDatabase.ExecuteDataSet(sqlCmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }

            return dstMain.Tables[0];
        }       
    }
}
