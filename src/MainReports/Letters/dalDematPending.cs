/*
 * Fetches pending demat requests for the pending letter through APC_DematAgeingAnalysis, always
 * asking for the PENDING type. The caller's RTA, ISIN name, DRN and ISIN ranges are passed through
 * unchanged, together with the logged-in user's credentials, firm and source. An optional period
 * setting adds a day count and a period date. Any error text returned by reference is sent to the
 * project's error handling.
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
    public sealed class dalDematPending : DALBase
    {
        #region Constructor
        public dalDematPending(modUsers oUser)
            : base(oUser)
        {
        }

        #endregion

        /// <summary>
        /// Returns the analysis table for pending requests between FromDate and ToDate.
        /// </summary>
        public DataTable getDematPending(DematPendingParam vDematPendingParam)
        {
            string Message = string.Empty;
            DataTable dtDematPending = null;
            try
            {
                APC_DematAgeingAnalysis ObjDematAgeingAnalysis = new APC_DematAgeingAnalysis();
                // The analysis object is given this layer's CurrentDatabase before it is called.
                ObjDematAgeingAnalysis.OraConnection = CurrentDatabase;

                // When ISPERIOD is set, NPREVIOUSDAYS and DPERIODDATE are both passed; when it is
                // not, the day count goes as 0 and the period date as null, so the two period
                // arguments are always switched on or off together. The password is decrypted
                // before it is passed on.
                dtDematPending = ObjDematAgeingAnalysis.DematAgeingAnalysis(this.user.LoginName,
                                                                     EncryptionUtility.Decrypt(this.user.Password),
                                                                     this.user.DataString,
                                                                     this.user.FirmNumber,
                                                                     Convert.ToDateTime(vDematPendingParam.FromDate),
                                                                     Convert.ToDateTime(vDematPendingParam.ToDate),
                                                                     APC_DematAgeingAnalysis.DematRequestType.PENDING,
                                                                      vDematPendingParam.ISPERIOD ? vDematPendingParam.NPREVIOUSDAYS : 0,
                                                                     vDematPendingParam.FromRtaIsinDrnCode,
                                                                     vDematPendingParam.ToRtaIsinDrnCode,
                                                                     vDematPendingParam.FromRtaIsinName,
                                                                     vDematPendingParam.ToRtaIsinName,
                                                                     vDematPendingParam.CFrDRNNO,
                                                                     vDematPendingParam.CToDRNNO,
                                                                     vDematPendingParam.CFrISINNO,
                                                                     vDematPendingParam.CToISINNO,
                                                                     this.user.FiredFrom,
                                                                     ref Message,
                                                                     vDematPendingParam.ISPERIOD ? vDematPendingParam.DPERIODDATE : (DateTime?)null, vDematPendingParam.CHKVALUATION);
                // Message is filled by reference during the call, so it is checked only after the
                // call returns.
                if (Model.ExceptionFormating.HasError(Message))
                    Model.ExceptionFormating.SendException(Message);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // The table is returned as produced by DematAgeingAnalysis, with no filtering here.
            return dtDematPending;
        }
    }
}
