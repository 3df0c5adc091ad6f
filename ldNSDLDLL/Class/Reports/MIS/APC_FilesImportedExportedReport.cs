/*
 * Runs dpnsdl.sp_filesimportedexported for a firm, a period, an import/export kind and a file
 * type, and returns the rows of its output cursor. The period command comes from
 * ReportCriteria.PeriodCommand, and the remaining criteria are added to it.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The files imported in a period, of a type. Runs on OraConnection, the caller's session; a failure
    /// comes back in the message.
    /// </summary>
    public class APC_FilesImportedExportedReport
    {
        /// <summary>
        /// The kind reaches the procedure as the member's name through ToString. Since IMPORT is
        /// the only member, the text a named value can send is "IMPORT".
        /// </summary>
        public enum ImpExpType
        {
            IMPORT
        }

        public Database OraConnection { get; set; }

        public DataTable FilesImportedExported(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate,
                                               DateTime ToDate, ImpExpType ImportExport, string FileType, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_filesimportedexported", FirmNumber, FromDate, ToDate);
            OraConnection.AddInParameter(dbCommand, "icimportexport", DbType.AnsiString, ImportExport.ToString());
            OraConnection.AddInParameter(dbCommand, "icfiletype", DbType.AnsiString, FileType);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_filesimportedexported", out ErrorMessage);
        }
    }
}
