/*
 * Lists and maintains one firm's general ledger accounts through two stored procedures on the
 * Database set in OraConnection. The list goes through MasterProcedure.List with the procedure and
 * cursor names, while AddEditDelete builds its own command, binds each field and runs it with
 * OraProcedure.ExecuteNonQuery. OraConnection must be set before AddEditDelete, which calls it
 * directly.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The general (non-client) ledger accounts of the firm, and their entry, change and deletion.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_GeneralAccounts
    {
        public Database OraConnection { get; set; }

        public DataTable GeneralAccounts(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string ErrorMessage)
        {
            // ErrorMessage arrives by ref but goes on as an out argument, so any text the caller
            // left in it is always replaced.
            return MasterProcedure.List(OraConnection, "dpnsdl.sp_generalaccounts", FirmNumber, FiredFrom, "cur_out_generalaccounts", out ErrorMessage);
        }

        public string AddEditDelete(string LoginName, string Password, string DataString, int FirmNumber, string EntryCode, string AccountCode, string AccountName,
                                    string GroupCode, string BranchCode, string GSTNumber, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_generalaccountsaddeditdelete");
            // EntryCode goes through unchecked as imuact, so only the procedure decides which
            // codes it accepts.
            OraConnection.AddInParameter(dbCommand, "imuact", DbType.AnsiString, EntryCode);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icaccountcode", DbType.AnsiString, AccountCode);
            OraConnection.AddInParameter(dbCommand, "icaccountname", DbType.AnsiString, AccountName);
            OraConnection.AddInParameter(dbCommand, "icgroupcode", DbType.AnsiString, GroupCode);
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icgstnumber", DbType.AnsiString, GSTNumber);
            ErrorMessage = OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
            return ErrorMessage;
        }
    }
}
