/*
 * Offers two imports that follow one pattern: each builds its command with
 * ImportProcedure.Command, adds the file name, and returns the rows of its procedure's cursor with
 * the procedure's message in Result. ImportPledgeInstructions runs dpnsdl.sp_imppledgeinstructions
 * on a file of instructions. ImportPledgeStatus runs dpnsdl.sp_imppledgestatus on a status file
 * and also sends the client's role. The two calls are independent and need no set order.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Imports
{
    /// <summary>
    /// Imports a file of pledge instructions, or the depository's file of their status;
    /// the rows it could not take come back in the table.
    /// </summary>
    public class APC_ImportPledge
    {
        /// <summary>
        /// Shared by both methods, so it must be set before either one is called.
        /// </summary>
        public Database OraConnection { get; set; }

        public DataTable ImportPledgeInstructions(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, string FileName,
                                                  string ServerOutputLocation, string ServerDownloadLocation, string DBServerUserName, string DBServerPassword,
                                                  out string Result)
        {
            DbCommand dbCommand = ImportProcedure.Command(OraConnection, "dpnsdl.sp_imppledgeinstructions", FirmNumber, FiredFrom, ServerOutputLocation,
                                                          ServerDownloadLocation, DBServerUserName, DBServerPassword);
            OraConnection.AddInParameter(dbCommand, "icfilename", DbType.AnsiString, FileName);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_pledgeinstructions", out Result);
        }

        public DataTable ImportPledgeStatus(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, string FileName,
                                            string ClientRole, string ServerOutputLocation, string ServerDownloadLocation, string DBServerUserName,
                                            string DBServerPassword, out string Result)
        {
            DbCommand dbCommand = ImportProcedure.Command(OraConnection, "dpnsdl.sp_imppledgestatus", FirmNumber, FiredFrom, ServerOutputLocation,
                                                          ServerDownloadLocation, DBServerUserName, DBServerPassword);
            OraConnection.AddInParameter(dbCommand, "icfilename", DbType.AnsiString, FileName);
            // Apart from the procedure and cursor names, ClientRole is the only input that sets
            // the status import apart from the instruction import.
            OraConnection.AddInParameter(dbCommand, "icclientrole", DbType.AnsiString, ClientRole);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_pledgestatus", out Result);
        }
    }
}
