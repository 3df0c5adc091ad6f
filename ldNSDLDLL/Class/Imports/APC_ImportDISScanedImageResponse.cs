/*
 * Runs dpnsdl.sp_impdisscanedimageresponse on one response file and returns the rows from the
 * cursor cur_out_disscanedimageresponse. Unlike the other imports, it builds its own command. It
 * sends only the firm, the file name, the download location and the form, with no output location
 * and no server login.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Imports
{
    /// <summary>
    /// Imports the depository's response to the scanned DIS (delivery instruction slip) images sent;
    /// the responses come back in the table.
    /// </summary>
    public class APC_ImportDISScanedImageResponse
    {
        public Database OraConnection { get; set; }

        public DataTable ImportDISScanedImageResponse(string LoginName, string Password, string DataString, string FileName, string ServerDownloadLocation,
                                                      int FirmNumber, string FiredFrom, ref string Result)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_impdisscanedimageresponse");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icfilename", DbType.AnsiString, FileName);
            OraConnection.AddInParameter(dbCommand, "icserverdownloadlocation", DbType.AnsiString, ServerDownloadLocation);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            // Result is taken by ref but filled as an out argument, so whatever value the caller
            // put in it is replaced.
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_disscanedimageresponse", out Result);
        }
    }
}
