/*
 * Lists digital instructions imported in a date range, filtered by instruction type, by calling
 * APC_DigitalInstructionsImportDetails with the current user's credentials, firm and database. The
 * library's out message is checked with ExceptionFormating.HasError and forwarded to
 * SendException. The table is returned even when it holds no rows.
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
    /// This class used to generate Digital Instruction ImportDetails data.
    /// </summary>
    public class dalDigitalInstructionsImportDetails : DALBase
    {
        public dalDigitalInstructionsImportDetails(Model.User.modUsers oUser)
            : base(oUser)
        {
        }

        /// <summary>
        /// This method is used to execute Demat Digital Instructions ImportDetails.
        /// </summary>
        /// <param name="modDigitalInstructionDetails"></param>
        /// <returns></returns>
        public DataTable getDigitalInstructionsImportDetails(modDigitalInstructionsImportDetails modDigitalInstructionDetails)
        {
            DataTable Details = new DataTable();
            string Result = string.Empty;

            ldNSDLDLL.Class.Reports.MIS.APC_DigitalInstructionsImportDetails objDigitalInstructionsImportDetails = new ldNSDLDLL.Class.Reports.MIS.APC_DigitalInstructionsImportDetails();
            objDigitalInstructionsImportDetails.OraConnection = CurrentDatabase;

            // FromDate and ToDate go through Convert.ToDateTime, so unparseable text throws
            // FormatException, while InstructionType is sent exactly as the model holds it.
            Details = objDigitalInstructionsImportDetails.DigitalInstructionsImportDetails(user.LoginName,
                                                 EncryptionUtility.Decrypt(user.Password),
                                                 user.DataString,
                                                 user.FirmNumber,
                                                 Convert.ToDateTime(modDigitalInstructionDetails.FromDate),
                                                 Convert.ToDateTime(modDigitalInstructionDetails.ToDate),
                                                 modDigitalInstructionDetails.InstructionType,
                                                 user.FiredFrom,
                                                 out Result);
            // There is no empty-table check here, unlike the DP performance and dormant account
            // reports.
            if (ExceptionFormating.HasError(Result))
                ExceptionFormating.SendException(Result);
            return Details;
        }
    }
}
