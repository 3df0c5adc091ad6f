/*
 * Builds a call to the stored procedure dpnsdl.sp_impbankstatement, runs it and returns the rows
 * it hands back through its cursor. ImportProcedure.Command first creates the command with the
 * firm, the form it was fired from, and the server locations and server login. The bank-specific
 * parameters are added after that, and OraProcedure.ExecuteTable runs the command against the
 * cursor cur_out_bankstatement, putting the procedure's message in Result.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Imports
{
    /// <summary>
    /// Imports a bank's statement of the firm's account, in the bank's format, for reconciliation;
    /// the entries it could not take come back in the table.
    /// </summary>
    public class APC_ImportBankStatement
    {
        /// <summary>
        /// Must be set before the import is called, because it both creates the command and runs
        /// it.
        /// </summary>
        public Database OraConnection { get; set; }

        public DataTable ImportBankStatement(string LoginName, string Password, string DataString, string BankSelection, string BankFormat, string BankID,
                                             string FileName, string AccountNumber, string FileTime, int FirmNumber, string FiredFrom,
                                             string ServerOutputLocation, string ServerDownloadLocation, string DBServerUserName, string DBServerPassword,
                                             out string Result)
        {
            // The six shared parameters are added first, then the bank's own parameters, each
            // bound by name.
            DbCommand dbCommand = ImportProcedure.Command(OraConnection, "dpnsdl.sp_impbankstatement", FirmNumber, FiredFrom, ServerOutputLocation,
                                                          ServerDownloadLocation, DBServerUserName, DBServerPassword);
            OraConnection.AddInParameter(dbCommand, "icbankselection", DbType.AnsiString, BankSelection);
            OraConnection.AddInParameter(dbCommand, "icbankformat", DbType.AnsiString, BankFormat);
            OraConnection.AddInParameter(dbCommand, "icbankid", DbType.AnsiString, BankID);
            OraConnection.AddInParameter(dbCommand, "icfilename", DbType.AnsiString, FileName);
            OraConnection.AddInParameter(dbCommand, "icaccountnumber", DbType.AnsiString, AccountNumber);
            OraConnection.AddInParameter(dbCommand, "icfiletime", DbType.AnsiString, FileTime);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_bankstatement", out Result);
        }
    }
}
