/*
 * Lists and exports one category of a firm's beneficial owners through two procedures of the
 * dpnsdl schema. Both run on the Database in OraConnection, which must be set before either method
 * is called. GetClientMasterToExport returns the clients of the category as a table read from the
 * procedure's output cursor. ExportClientMaster has a second procedure write the file and returns
 * its message. Nothing in this class makes one call depend on the other, and no state is kept
 * between calls.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Exports
{
    /// <summary>
    /// The export of the clients' (beneficial owners') details of a category to the depository's file.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ExportClientMaster
    {
        public Database OraConnection { get; set; }

        public DataTable GetClientMasterToExport(string LoginName, string Password, string DataString, string BOCategory, int FirmNumber, string FiredFrom,
                                                 ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_getclientmastertoexport");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icbocategory", DbType.AnsiString, BOCategory);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            // The cursor name must match the procedure's output cursor. The error text comes back
            // through the out argument, so whatever the caller had in ErrorMessage is overwritten.
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_clientmastertoexport", out ErrorMessage);
        }

        public string ExportClientMaster(string LoginName, string Password, string DataString, string BOCategory, string DPID, string FileName, int FirmNumber,
                                         string FiredFrom, string ServerOutputPath, string LocalOutputPath, string DBServerUserName, string DBServerPassword,
                                         ref string ErrorMessage)
        {
            // This call also passes a server and a local output path and the database server's own
            // login, so the procedure can write the file on the server and move it.
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_exportclientmaster");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icbocategory", DbType.AnsiString, BOCategory);
            OraConnection.AddInParameter(dbCommand, "icdpid", DbType.AnsiString, DPID);
            OraConnection.AddInParameter(dbCommand, "icfilename", DbType.AnsiString, FileName);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            OraConnection.AddInParameter(dbCommand, "icserveroutputpath", DbType.AnsiString, ServerOutputPath);
            OraConnection.AddInParameter(dbCommand, "iclocaloutputpath", DbType.AnsiString, LocalOutputPath);
            OraConnection.AddInParameter(dbCommand, "icdbserverusername", DbType.AnsiString, DBServerUserName);
            OraConnection.AddInParameter(dbCommand, "icdbserverpassword", DbType.AnsiString, DBServerPassword);
            // The procedure's message is stored in the ref argument and also returned, so a caller
            // can test either one.
            ErrorMessage = OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
            return ErrorMessage;
        }
    }
}
