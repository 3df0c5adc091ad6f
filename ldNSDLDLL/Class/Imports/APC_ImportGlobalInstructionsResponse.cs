/*
 * Runs dpnsdl.sp_impglobalinstructionsresponse on one response file and returns the rows of the
 * cursor cur_out_globalinstructionsresponse, with the procedure's message in Result. The shared
 * parameters come from ImportProcedure.Command, and the file name is the only parameter added
 * here.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Imports
{
    /// <summary>
    /// Imports the depository's response to the global instructions sent; the responses it could not match come back in the table.
    /// </summary>
    public class APC_ImportGlobalInstructionsResponse
    {
        public Database OraConnection { get; set; }

        public DataTable ImportGlobalInstructionsResponse(string LoginName, string Password, string DataString, string FileName, string ServerOutputLocation,
                                                          int FirmNumber, string FiredFrom, string ServerDownloadLocation, string DBServerUserName,
                                                          string DBServerPassword, out string Result)
        {
            // Argument order matters here: the shared helper takes the firm, the form, the output
            // location and the download location, then the server user name and password.
            DbCommand dbCommand = ImportProcedure.Command(OraConnection, "dpnsdl.sp_impglobalinstructionsresponse", FirmNumber, FiredFrom,
                                                          ServerOutputLocation, ServerDownloadLocation, DBServerUserName, DBServerPassword);
            OraConnection.AddInParameter(dbCommand, "icfilename", DbType.AnsiString, FileName);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_globalinstructionsresponse", out Result);
        }
    }
}
