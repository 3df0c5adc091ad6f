/*
 * Returns the list of imported files of a given file type between DFROMDATE and DTODATE through
 * APC_FilesImportedExportedReport. The direction is fixed to ImpExpType.IMPORT, so this class
 * never requests exported files. Any error text from the library is forwarded to
 * ExceptionFormating.SendException.
 */
using System.Data.Common;
using System.Data;


using Microsoft.Practices.EnterpriseLibrary.Data;


using Model;
using Model.Settings;
using Model.Helper;
using Model.MISReports;
using Model.User;

namespace DataAccessLayer.MISReports
{
    /// <summary>
    /// This class used to generate FileImportExport report.
    /// </summary>
    public class dalFileImportExportReport : DALBase
    {
        /// <summary>
        /// The user given here supplies the login, firm, data string and FiredFrom sent with the
        /// report call.
        /// </summary>
        public dalFileImportExportReport(Model.User.modUsers user)
            : base(user)
        {

        }

        /// <summary>
        /// This method is used to execute FileImportExport report.
        /// </summary>
        /// <param name="_Param"></param>
        /// <returns></returns>
        public DataTable getFileImportReportData(modFileImportExportReport _Param)
        {
            ldNSDLDLL.Class.Reports.MIS.APC_FilesImportedExportedReport objBal = new ldNSDLDLL.Class.Reports.MIS.APC_FilesImportedExportedReport();
            objBal.OraConnection = CurrentDatabase;
            string Message = string.Empty;


            // The dates and FileType are passed as the model holds them, without conversion.
            DataTable dtReport = objBal.FilesImportedExported(user.LoginName, EncryptionUtility.Decrypt(user.Password),
                                                              user.DataString, user.FirmNumber,
                                                             _Param.DFROMDATE, _Param.DTODATE,
                                                              ldNSDLDLL.Class.Reports.MIS.APC_FilesImportedExportedReport.ImpExpType.IMPORT,
                                                              _Param.FileType,
                                                              user.FiredFrom,
                                                              out Message
                                                              );

            // A table with no rows is returned without any report; only the message is checked.
            if (ExceptionFormating.HasError(Message))
                ExceptionFormating.SendException(Message);

            return dtReport;
        }
    }
}
