/*
 * Returns maker-checker instruction details through APC_MakerCheckerReport for a date range and a
 * closing date. The model's instruction type and status strings are converted into the library's
 * enum values. The library's out message is forwarded to ExceptionFormating.SendException when it
 * carries an error, and the table is returned as given.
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
    /// This class used to generate MakerChecker Instruction Summary details.
    /// </summary>
    public class dalMakerChekerInstruction : DALBase
    {

        public dalMakerChekerInstruction(Model.User.modUsers modUser)
            : base(modUser)
        {
        }

        /// <summary>
        /// This method is used to execute MakerChecker Instruction Summary details. 
        /// </summary>
        /// <param name="vParam"></param>
        /// <returns></returns>
        public DataTable getMakerChekerReportDetails(modMakerChekerReportParam vParam)
        {
            string Message = string.Empty;
            ldNSDLDLL.Class.Reports.MIS.APC_MakerCheckerReport objMaker = new ldNSDLDLL.Class.Reports.MIS.APC_MakerCheckerReport();
            objMaker.OraConnection = CurrentDatabase;

            // CINSTRUCTIONTYPE and CSTATUS must be member names or numeric strings of the
            // library's InstructionType and AccountStatus enums. Enum.Parse matches names
            // case-sensitively, throws ArgumentNullException for null, and throws
            // ArgumentException for empty or unknown text. The three dates are passed without
            // conversion.
            DataTable dtMaker = objMaker.MakerCheckerReport(user.LoginName,
                                                EncryptionUtility.Decrypt(user.Password),
                                                user.DataString,
                                                user.FirmNumber,
                                                vParam.DFROMDATE,
                                                vParam.DTODATE,
                                                vParam.DCLOSINGDATE,
                                                (ldNSDLDLL.Class.Reports.MIS.APC_MakerCheckerReport.InstructionType)Enum.Parse(typeof(ldNSDLDLL.Class.Reports.MIS.APC_MakerCheckerReport.InstructionType), vParam.CINSTRUCTIONTYPE),
                                                (ldNSDLDLL.Class.Reports.MIS.APC_MakerCheckerReport.AccountStatus)Enum.Parse(typeof(ldNSDLDLL.Class.Reports.MIS.APC_MakerCheckerReport.AccountStatus), vParam.CSTATUS),
                                                user.FiredFrom,
                                                out Message
                                                );

            // Only the message is checked; an empty table is returned without a report.
            if (ExceptionFormating.HasError(Message))
                ExceptionFormating.SendException(Message);

            return dtMaker;
        }
    }
}
