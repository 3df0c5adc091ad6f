/*
 * Returns SELVOTEC online and offline instructions through
 * APC_SELVOTECOnlineAndOfflineInstructions. They are filtered by date range, online or offline
 * mode, status and instruction type, and scoped by the current user's firm and database. Error
 * text in the library's out message is forwarded to ExceptionFormating.SendException.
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
    /// Derives from DALBase, which provides the user and CurrentDatabase members the report method
    /// reads.
    /// </summary>
    public class dalSELVOTECInstruction : DALBase
    {
        public dalSELVOTECInstruction(Model.User.modUsers modUser)
            : base(modUser)
        {
        }

        /// <summary>
        /// The date range goes through Convert.ToDateTime, while OnLineOffLine, CSTATUS and
        /// INSTRUCTIONTYPE pass to the library unchanged.
        /// </summary>
        public DataTable getSELVOTECImplementation(modSELVOTECImplementationParam vmodSELVOTECImplementationParam)
        {
            string Message = string.Empty;

            ldNSDLDLL.Class.Reports.MIS.APC_SELVOTECOnlineAndOfflineInstructions objSELVOTEC = new ldNSDLDLL.Class.Reports.MIS.APC_SELVOTECOnlineAndOfflineInstructions();
            objSELVOTEC.OraConnection = CurrentDatabase;

            DataTable dtSELVOTEC = objSELVOTEC.SELVOTECOnlineAndOfflineInstructions(user.LoginName,
                                                                    EncryptionUtility.Decrypt(user.Password),
                                                                    user.DataString,
                                                                    user.FirmNumber,
                                                                    Convert.ToDateTime(vmodSELVOTECImplementationParam.FromDate),
                                                                    Convert.ToDateTime(vmodSELVOTECImplementationParam.ToDate),
                                                                    vmodSELVOTECImplementationParam.OnLineOffLine,
                                                                    vmodSELVOTECImplementationParam.CSTATUS,
                                                                    vmodSELVOTECImplementationParam.INSTRUCTIONTYPE,
                                                                    user.FiredFrom,
                                                                    out Message
                            );

            // Only the message is checked; a table with no rows is returned as is.
            if (ExceptionFormating.HasError(Message))
                ExceptionFormating.SendException(Message);

            return dtSELVOTEC;
        }

    }
}
