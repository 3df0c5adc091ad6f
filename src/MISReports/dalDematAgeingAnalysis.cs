/*
 * Returns demat ageing analysis rows for a date range through APC_DematAgeingAnalysis, translating
 * the model's DematRegisterType into the library's DematRequestType. Library errors come back in
 * the Result string and are forwarded to ExceptionFormating.SendException. A table with no rows is
 * returned without any report.
 */
using System;
using System.Data.Common;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Security.Cryptography;
using System.Net.Mail;

using Model;
using Model.Settings;
using Model.Helper;
using Model.User;
using Model.MISReports;

namespace DataAccessLayer.MISReports
{
    /// <summary>
    /// This class used to generate Demat Ageing Analysis data.
    /// </summary>
    public class dalDematAgeingAnalysis : DALBase
    {
        public dalDematAgeingAnalysis(Model.User.modUsers oUser)
            : base(oUser)
        {
        }

        /// <summary>
        /// This method is used to execute Demat Ageing Analysis.
        /// </summary>
        /// <param name="vmodDematAgeing"></param>
        /// <returns></returns>
        public DataTable getDematAgeingDetails(modDematAgeingAnalysisParam vmodDematAgeing)
        {
            DataTable Details = new DataTable();
            string Result = string.Empty;

            ldNSDLDLL.Class.Reports.MIS.APC_DematAgeingAnalysis objDemat = new ldNSDLDLL.Class.Reports.MIS.APC_DematAgeingAnalysis();
            objDemat.OraConnection = CurrentDatabase;

            // The register type maps Disposal to Disposal, Receipt to the library's Verificaion
            // value, Confirmation to Confirmation, and anything else to None. IPREVIOUSDAYS is
            // passed unchanged, and the eight empty strings fill library parameters this report
            // leaves unset. Result goes by ref, so it starts as string.Empty and may be
            // overwritten by the library.
            Details = objDemat.DematAgeingAnalysis(user.LoginName,
                                                 EncryptionUtility.Decrypt(user.Password),
                                                 user.DataString,
                                                 user.FirmNumber,
                                                 Convert.ToDateTime(vmodDematAgeing.FromDate),
                                                 Convert.ToDateTime(vmodDematAgeing.ToDate),
                                                 vmodDematAgeing.DematRegisterType == DematRegisterType.Disposal ? ldNSDLDLL.Class.Reports.MIS.APC_DematAgeingAnalysis.DematRequestType.Disposal :
                                                        (vmodDematAgeing.DematRegisterType == DematRegisterType.Receipt ? ldNSDLDLL.Class.Reports.MIS.APC_DematAgeingAnalysis.DematRequestType.Verificaion :
                                                        (vmodDematAgeing.DematRegisterType == DematRegisterType.Confirmation ?
                                                         ldNSDLDLL.Class.Reports.MIS.APC_DematAgeingAnalysis.DematRequestType.Confirmation :
                                                         ldNSDLDLL.Class.Reports.MIS.APC_DematAgeingAnalysis.DematRequestType.None)),
                                                 vmodDematAgeing.IPREVIOUSDAYS,
                                                 "",
                                                 "",
                                                 "",
                                                 "",
                                                 "",
                                                 "",
                                                 "",
                                                 "",
                                                 user.FiredFrom,
                                                 ref Result);
            // Only the message decides whether an error is reported; the Details table is not
            // inspected.
            if (ExceptionFormating.HasError(Result))
                ExceptionFormating.SendException(Result);

            return Details;
        }

    }
}
