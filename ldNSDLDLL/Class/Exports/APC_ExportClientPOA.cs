/*
 * Lists and exports a firm's client-POA mappings through two dpnsdl procedures on the Database in
 * OraConnection, which must be set before either call. GetClientPOAToExport returns a table read
 * from the procedure's output cursor. ExportClientMaster runs sp_exportclientpoa and returns its
 * message.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Exports
{
    /// <summary>
    /// The export of the client-POA mappings to the depository's file.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ExportClientPOA
    {
        public Database OraConnection { get; set; }

        public DataTable GetClientPOAToExport(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_getclientpoatoexport");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            // The cursor name must match the procedure's output cursor, and the error text
            // overwrites ErrorMessage through the out argument.
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_clientpoatoexport", out ErrorMessage);
        }

        /// <summary>
        /// Unlike the client-master export, this passes no paths and no server login, only the DP
        /// ID and the file name.
        /// </summary>
        public string ExportClientMaster(string LoginName, string Password, string DataString, string DPID, string FileName, int FirmNumber, string FiredFrom,
                                         ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_exportclientpoa");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icdpid", DbType.AnsiString, DPID);
            OraConnection.AddInParameter(dbCommand, "icfilename", DbType.AnsiString, FileName);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            // The same message is stored in the ref argument and also returned.
            ErrorMessage = OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
            return ErrorMessage;
        }
    }
}
