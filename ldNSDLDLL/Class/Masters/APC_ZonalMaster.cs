/*
 * Lists and maintains the firm's zonal offices through two stored procedures on OraConnection. The
 * list goes through MasterProcedure.List, and AddEditDelete binds the zone's code, name, three
 * address lines, state, city and pin, then runs OraProcedure.ExecuteNonQuery, whose string it
 * stores in ErrorMessage and returns.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The zonal offices of the firm, and their entry, change and deletion.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ZonalMaster
    {
        public Database OraConnection { get; set; }

        public DataTable ZonalMaster(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string ErrorMessage)
        {
            return MasterProcedure.List(OraConnection, "dpnsdl.sp_zonalmaster", FirmNumber, FiredFrom, "cur_out_zonalmaster", out ErrorMessage);
        }

        public string AddEditDelete(string LoginName, string Password, string DataString, int FirmNumber, string Action, string ZonalCode, string ZonalName,
                                    string Address1, string Address2, string Address3, string State, string City, string Pin, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_zonalmasteraddeditdelete");
            // Action goes as imuact unchecked, and only the procedure decides what it accepts.
            OraConnection.AddInParameter(dbCommand, "imuact", DbType.AnsiString, Action);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            // ZonalCode and ZonalName go as iczocode and iczoname, and the region master sends its
            // zonal code under the same iczocode name.
            OraConnection.AddInParameter(dbCommand, "iczocode", DbType.AnsiString, ZonalCode);
            OraConnection.AddInParameter(dbCommand, "iczoname", DbType.AnsiString, ZonalName);
            OraConnection.AddInParameter(dbCommand, "icaddress1", DbType.AnsiString, Address1);
            OraConnection.AddInParameter(dbCommand, "icaddress2", DbType.AnsiString, Address2);
            OraConnection.AddInParameter(dbCommand, "icaddress3", DbType.AnsiString, Address3);
            // State is bound before City, matching the region master.
            OraConnection.AddInParameter(dbCommand, "icstate", DbType.AnsiString, State);
            OraConnection.AddInParameter(dbCommand, "iccity", DbType.AnsiString, City);
            // Pin is text, so a pin with leading zeros keeps them.
            OraConnection.AddInParameter(dbCommand, "icpin", DbType.AnsiString, Pin);
            ErrorMessage = OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
            return ErrorMessage;
        }
    }
}
