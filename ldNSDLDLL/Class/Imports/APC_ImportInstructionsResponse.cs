/*
 * Runs dpnsdl.sp_impinstructionsresponse on one response file and returns the rows of the cursor
 * cur_out_instructionsresponse, with the procedure's message in Result. On top of the shared
 * parameters from ImportProcedure.Command, it sends the action, a flag for the IsSpeede choice and
 * the file name.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Imports
{
    /// <summary>
    /// Imports the depository's response to the instructions sent; the responses it could not match come back in the table.
    /// </summary>
    public class APC_ImportInstructionsResponse
    {
        public Database OraConnection { get; set; }

        public DataTable ImportInstructionsResponse(string LoginName, string Password, string DataString, string Action, bool IsSpeede, string FileName,
                                                    string ServerOutputLocation, string ServerDownloadLocation, int FirmNumber, string FiredFrom,
                                                    string DBServerUserName, string DBServerPassword, out string Result)
        {
            DbCommand dbCommand = ImportProcedure.Command(OraConnection, "dpnsdl.sp_impinstructionsresponse", FirmNumber, FiredFrom, ServerOutputLocation,
                                                          ServerDownloadLocation, DBServerUserName, DBServerPassword);
            OraConnection.AddInParameter(dbCommand, "imuact", DbType.AnsiString, Action);
            // The bool is turned into a flag string by OraTables.Flag rather than sent as a
            // boolean, because the parameter is typed AnsiString.
            OraConnection.AddInParameter(dbCommand, "icspeede", DbType.AnsiString, OraTables.Flag(IsSpeede));
            OraConnection.AddInParameter(dbCommand, "icfilename", DbType.AnsiString, FileName);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_instructionsresponse", out Result);
        }
    }
}
