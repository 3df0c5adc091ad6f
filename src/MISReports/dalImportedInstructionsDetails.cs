/*
 * Lists imported instructions of one instruction type in a date range through
 * APC_ImportedInstructionsDetails. It uses the current user's login, decrypted password, data
 * string, firm and database. The library's out message is checked with ExceptionFormating.HasError
 * and forwarded to SendException. The table is returned whether or not it has rows.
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
    /// This class used to generate ImportedInstructionsDetails data.
    /// </summary>
    public class dalImportedInstructionsDetails : DALBase
    {
        public dalImportedInstructionsDetails(Model.User.modUsers oUser)
            : base(oUser)
        {
        }

        /// <summary>
        /// This method is used to execute ImportedInstructionsDetails.
        /// </summary>
        /// <param name="_modImportedDetails"></param>
        /// <returns></returns>
        public DataTable getImportedInstructionDetails(modImportedInstructionsDetails _modImportedDetails)
        {
            DataTable Details = new DataTable();
            string Result = string.Empty;

            ldNSDLDLL.Class.Reports.MIS.APC_ImportedInstructionsDetails objImported = new ldNSDLDLL.Class.Reports.MIS.APC_ImportedInstructionsDetails();
            // The connection is set before the report call so the library reads from the current
            // user's database.
            objImported.OraConnection = CurrentDatabase;

            // The two dates go through Convert.ToDateTime, so unparseable text throws
            // FormatException before the call, while InstructionType passes through unchanged.
            Details = objImported.ImportedInstructionsDetails(user.LoginName,
                                                             EncryptionUtility.Decrypt(user.Password),
                                                             user.DataString,
                                                             user.FirmNumber,
                                                             Convert.ToDateTime(_modImportedDetails.FromDate),
                                                             Convert.ToDateTime(_modImportedDetails.ToDate),
                                                             _modImportedDetails.InstructionType,
                                                             user.FiredFrom,
                                                             out Result);
            // Only the message is inspected; an empty Details table is returned to the caller as
            // is.
            if (ExceptionFormating.HasError(Result))
                ExceptionFormating.SendException(Result);

            return Details;
        }

    }
}
