/*
 * Lists and maintains the firm's region offices through two stored procedures on OraConnection.
 * The list goes through MasterProcedure.List with the procedure and cursor names, and
 * AddEditDelete binds the office's code, name, three address lines, state, city, pin and zonal
 * code, then runs OraProcedure.ExecuteNonQuery. ZonalCode is bound under iczocode, the same
 * parameter name the zonal master uses for its own code.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The region offices of the firm, and their entry, change and deletion.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_RegionMaster
    {
        public Database OraConnection { get; set; }

        public DataTable RegionMaster(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string ErrorMessage)
        {
            return MasterProcedure.List(OraConnection, "dpnsdl.sp_regionmaster", FirmNumber, FiredFrom, "cur_out_regionmaster", out ErrorMessage);
        }

        public string AddEditDelete(string LoginName, string Password, string DataString, int FirmNumber, string Action, string RegionCode, string RegionName,
                                    string Address1, string Address2, string Address3, string State, string City, string Pin, string ZonalCode, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_regionmasteraddeditdelete");
            OraConnection.AddInParameter(dbCommand, "imuact", DbType.AnsiString, Action);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            // RegionCode and RegionName go to the procedure as icrocode and icroname, so search
            // for those names when tracing them in the procedure.
            OraConnection.AddInParameter(dbCommand, "icrocode", DbType.AnsiString, RegionCode);
            OraConnection.AddInParameter(dbCommand, "icroname", DbType.AnsiString, RegionName);
            OraConnection.AddInParameter(dbCommand, "icaddress1", DbType.AnsiString, Address1);
            OraConnection.AddInParameter(dbCommand, "icaddress2", DbType.AnsiString, Address2);
            OraConnection.AddInParameter(dbCommand, "icaddress3", DbType.AnsiString, Address3);
            // State is bound before City here, as in the zonal master and unlike the sub-family
            // master.
            OraConnection.AddInParameter(dbCommand, "icstate", DbType.AnsiString, State);
            OraConnection.AddInParameter(dbCommand, "iccity", DbType.AnsiString, City);
            // Pin is text, so any leading zeros are kept.
            OraConnection.AddInParameter(dbCommand, "icpin", DbType.AnsiString, Pin);
            OraConnection.AddInParameter(dbCommand, "iczocode", DbType.AnsiString, ZonalCode);
            ErrorMessage = OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
            return ErrorMessage;
        }
    }
}
