/*
 * Fetches demat request rows for the demat letters by handing the request to
 * APC_DematAgeingAnalysis rather than running SQL here. The caller's request type text picks which
 * request status is asked for, and the logged-in user's credentials, firm and source go along with
 * the dates. A non-empty message returned by reference is passed to the project's error handling.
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
    public sealed class dalDematAccept : DALBase
    {
        #region Constructor

        public dalDematAccept(modUsers oUser)
            : base(oUser)
        {
        }
        #endregion

        /// <summary>
        /// Returns the table produced by DematAgeingAnalysis. Every range filter is passed empty
        /// and the day count as 0, so only dates and request type narrow the result.
        /// </summary>
        public DataTable getDematAccept(DematCombineParam vDematCombineParam)
        {
            string Message = string.Empty;
            DataTable dtDematAccept = null;
            try
            {
                APC_DematAgeingAnalysis ObjDematAgeingAnalysis = new APC_DematAgeingAnalysis();
                // The analysis object is given this layer's CurrentDatabase before it is called.
                ObjDematAgeingAnalysis.OraConnection = CurrentDatabase;

                // The request type text maps "Demat_Pending" to PENDING, "Demat_Accepted" to
                // CONFIRMED and "Demat_Rejected" to REJECTED; any other value, including null,
                // asks for ALL. The stored password is decrypted before it is passed on.
                dtDematAccept = ObjDematAgeingAnalysis.DematAgeingAnalysis(this.user.LoginName,
                                                                     EncryptionUtility.Decrypt(this.user.Password),
                                                                     this.user.DataString,
                                                                     this.user.FirmNumber,
                                                                     Convert.ToDateTime(vDematCombineParam.FromDate),
                                                                     Convert.ToDateTime(vDematCombineParam.ToDate),
                                                                     vDematCombineParam.cRequestType == "Demat_Pending" ? APC_DematAgeingAnalysis.DematRequestType.PENDING : vDematCombineParam.cRequestType == "Demat_Accepted" ? APC_DematAgeingAnalysis.DematRequestType.CONFIRMED : vDematCombineParam.cRequestType == "Demat_Rejected" ? APC_DematAgeingAnalysis.DematRequestType.REJECTED : APC_DematAgeingAnalysis.DematRequestType.ALL,
                                                                     0, "", "", "", "", "", "", "", "", this.user.FiredFrom, ref Message, null, vDematCombineParam.CHKVALUATION);
                // Message is filled by reference during the call, so it can only be checked after
                // it returns.
                if (Model.ExceptionFormating.HasError(Message))
                    Model.ExceptionFormating.SendException(Message);
               
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // The table is returned as DematAgeingAnalysis produced it, with no further filtering
            // here.
            return dtDematAccept;
        }
       
    }
}
