/*
 * Runs the stored procedure dpnsdl.sp_impclientpoamapping on one firm's mapping file and returns
 * the table read from its cursor cur_out_clientpoamapping, with the procedure's message in Result.
 * The command starts from ImportProcedure.Command, which supplies the firm, the form, the server
 * locations and the server login. The DP id and the file's name, time, directory and source are
 * then added.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Imports
{
    /// <summary>
    /// Imports a bulk file of client-POA mappings; the rows it could not take come back in the table.
    /// </summary>
    public class APC_ImportClientPOAMapping
    {
        public Database OraConnection { get; set; }

        public DataTable ClientPOAMapping(string LoginName, string Password, string DataString, int FirmNumber, string DPID, string FileName, string FileTime,
                                          string FileDirectory, string SourceFile, string ServerOutputLocation, string ServerDownloadLocation, string FiredFrom,
                                          string DBServerUserName, string DBServerPassword, out string Result)
        {
            DbCommand dbCommand = ImportProcedure.Command(OraConnection, "dpnsdl.sp_impclientpoamapping", FirmNumber, FiredFrom, ServerOutputLocation,
                                                          ServerDownloadLocation, DBServerUserName, DBServerPassword);
            // These five values say which file to read; they are sent as strings, with no check or
            // conversion in this class.
            OraConnection.AddInParameter(dbCommand, "icdpid", DbType.AnsiString, DPID);
            OraConnection.AddInParameter(dbCommand, "icfilename", DbType.AnsiString, FileName);
            OraConnection.AddInParameter(dbCommand, "icfiletime", DbType.AnsiString, FileTime);
            OraConnection.AddInParameter(dbCommand, "icfiledirectory", DbType.AnsiString, FileDirectory);
            OraConnection.AddInParameter(dbCommand, "icsrcfile", DbType.AnsiString, SourceFile);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_clientpoamapping", out Result);
        }
    }
}
