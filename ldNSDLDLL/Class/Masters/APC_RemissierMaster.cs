/*
 * Lists and maintains the firm's remissiers through two stored procedures on OraConnection. The
 * list is read by MasterProcedure.List, and AddEditDelete binds the code, name and three address
 * lines and runs OraProcedure.ExecuteNonQuery, whose string it both stores in ErrorMessage and
 * returns.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The remissiers (sub-brokers) of the firm, and their entry, change and deletion.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_RemissierMaster
    {
        public Database OraConnection { get; set; }

        public DataTable RemissierMaster(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string ErrorMessage)
        {
            // ErrorMessage is passed on as out, so its incoming value is always replaced.
            return MasterProcedure.List(OraConnection, "dpnsdl.sp_remissiermaster", FirmNumber, FiredFrom, "cur_out_remissiermaster", out ErrorMessage);
        }

        public string AddEditDelete(string LoginName, string Password, string DataString, int FirmNumber, string EntryCode, string RemissierCode, string RemissierName,
                                    string RemissierAddress1, string RemissierAddress2, string RemissierAddress3, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_remissiermasteraddeditdelete");
            // EntryCode goes as imuact unchecked, so a value the procedure does not know still
            // reaches it.
            OraConnection.AddInParameter(dbCommand, "imuact", DbType.AnsiString, EntryCode);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icremissiercode", DbType.AnsiString, RemissierCode);
            OraConnection.AddInParameter(dbCommand, "icremissiername", DbType.AnsiString, RemissierName);
            // The RemissierAddress arguments bind as plain icaddress1 to icaddress3, the same
            // parameter names the region, zonal and sub-family masters use for their addresses.
            OraConnection.AddInParameter(dbCommand, "icaddress1", DbType.AnsiString, RemissierAddress1);
            OraConnection.AddInParameter(dbCommand, "icaddress2", DbType.AnsiString, RemissierAddress2);
            OraConnection.AddInParameter(dbCommand, "icaddress3", DbType.AnsiString, RemissierAddress3);
            ErrorMessage = OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
            return ErrorMessage;
        }
    }
}
