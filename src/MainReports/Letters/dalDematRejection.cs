/*
 * Supports the demat rejection letter with two lookups. getDematRejection asks
 * APC_DematAgeingAnalysis for REJECTED requests, passing the caller's RTA, ISIN name, DRN and ISIN
 * ranges along with the logged-in user's credentials, firm and source, and sends any returned
 * error message to the project's error handling. getClientAddressDetails reads client addresses
 * from tblcldetails for the user's firm, narrowed by a condition text that the caller builds, so a
 * caller can look up addresses for the BO ids found in the first result.
 */
#region using

using System;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;


using Model.User;
using Model.MainReports.Letters;

using ldNSDLDLL.Class.Reports.MIS;
using Model.Helper;
#endregion

namespace DataAccessLayer.MainReports.Letters
{
    /// <summary>
    /// Data access for the demat rejection letter: rejected requests and the matching client
    /// addresses.
    /// </summary>
    public sealed class dalDematRejection : DALBase
    {
        #region Constructor

        public dalDematRejection(modUsers oUser)
            : base(oUser)
        {
        }

        #endregion

        /// <summary>
        /// Returns the table of rejected requests for the date range, with no day count or period
        /// date applied.
        /// </summary>
        public DataTable getDematRejection(DematRejectionParam vDematRejectionParam)
        {
            DataSet ds = null;
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            try
            {
                string Message = string.Empty;
                DataTable dtDematRejection = new DataTable();

                APC_DematAgeingAnalysis ObjDematAgeingAnalysis = new APC_DematAgeingAnalysis();
                ObjDematAgeingAnalysis.OraConnection = CurrentDatabase;

                // The request type is fixed to REJECTED and the day count to 0; the password is
                // decrypted before the call.
                dtDematRejection = ObjDematAgeingAnalysis.DematAgeingAnalysis(this.user.LoginName,
                                                                     EncryptionUtility.Decrypt(this.user.Password),
                                                                     this.user.DataString,
                                                                     this.user.FirmNumber,
                                                                     Convert.ToDateTime(vDematRejectionParam.FromDate),
                                                                     Convert.ToDateTime(vDematRejectionParam.ToDate),
                                                                     APC_DematAgeingAnalysis.DematRequestType.REJECTED,
                                                                     0,
                                                                     vDematRejectionParam.FromRtaIsinDrnCode,
                                                                     vDematRejectionParam.ToRtaIsinDrnCode,
                                                                     vDematRejectionParam.FromRtaIsinName,
                                                                     vDematRejectionParam.ToRtaIsinName,
                                                                     vDematRejectionParam.CFrDRNNO,
                                                                     vDematRejectionParam.CToDRNNO,
                                                                     vDematRejectionParam.CFrISINNO,
                                                                     vDematRejectionParam.CToISINNO,
                                                                     this.user.FiredFrom,
                                                                     ref Message, null, vDematRejectionParam.CHKVALUATION);
                if (Model.ExceptionFormating.HasError(Message))
                    Model.ExceptionFormating.SendException(Message);
                // The analysis table is put into a new DataSet so the method can end with the same
                // ds.Tables[0] return used by the SQL-based methods; that first table is the
                // analysis result itself.
                ds = new DataSet();
                ds.Tables.Add(dtDematRejection);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// vDematBoids is not a list of ids but a complete SQL condition written by the caller, for
        /// example CCLIENTBOID = 'X' OR CCLIENTBOID = 'Y'; it is inserted as given, without
        /// quoting.
        /// </summary>
        public DataTable getClientAddressDetails(string vDematBoids)
        {
            DataSet ds = null;
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            try
            {
                // The BO id is returned under the alias BOID, so callers match address rows to
                // demat rows by that column name.
                strBuilder.Append(" SELECT  CCLIENTBOID as BOID, CCLIENTADDRESS1, CCLIENTADDRESS2, ");
                strBuilder.Append(" CCLIENTADDRESS3, CCLIENTADDRESS4, CCLIENTPINCODE");
                strBuilder.Append(" FROM TBLCLDETAILS  ");
                // Rows are always limited to the logged-in user's firm.
                strBuilder.AppendFormat("WHERE NFIRMNUMBER = {0} ", this.user.FirmNumber);

                // The caller's condition is wrapped in parentheses so that an OR inside it cannot
                // escape the firm filter. A null or blank value adds nothing and returns every
                // client address of the firm.
                if (!string.IsNullOrWhiteSpace(vDematBoids))
                    strBuilder.Append(string.Format(" And ({0})", vDematBoids));

                DbCommand dbcmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strBuilder));
                ds = CurrentDatabase.ExecuteDataSet(dbcmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // The single query yields one result set, read from the first table.
            return ds.Tables[0];
        }
    }
}
