/*
 * Lists and maintains the firm's sub-families through two stored procedures on OraConnection. The
 * list goes through MasterProcedure.List. AddEditDelete binds the sub-family's code and name, the
 * family code it sits under, and its address, city, state, country and pin, then runs
 * OraProcedure.ExecuteNonQuery and returns its string through both ErrorMessage and the return
 * value.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The sub-families (groups within a family) of the firm, and their entry, change and deletion.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_SubFamilyMaster
    {
        public Database OraConnection { get; set; }

        public DataTable SubFamilyMaster(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string ErrorMessage)
        {
            return MasterProcedure.List(OraConnection, "dpnsdl.sp_subfamilymaster", FirmNumber, FiredFrom, "cur_out_subfamilymaster", out ErrorMessage);
        }

        public string AddEditDelete(string LoginName, string Password, string DataString, int FirmNumber, string EntryCode, string SubFamilyCode, string SubFamilyName,
                                    string FamilyCode, string Address1, string Address2, string Address3, string City, string State, string Country, string PinCode,
                                    ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_subfamilymasteraddeditdelete");
            // EntryCode goes as imuact and is passed unchecked.
            OraConnection.AddInParameter(dbCommand, "imuact", DbType.AnsiString, EntryCode);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icsubfamilycode", DbType.AnsiString, SubFamilyCode);
            OraConnection.AddInParameter(dbCommand, "icsubfamilyname", DbType.AnsiString, SubFamilyName);
            // FamilyCode is sent as text beside the sub-family's own code and is not checked here
            // against any family list.
            OraConnection.AddInParameter(dbCommand, "icfamilycode", DbType.AnsiString, FamilyCode);
            OraConnection.AddInParameter(dbCommand, "icaddress1", DbType.AnsiString, Address1);
            OraConnection.AddInParameter(dbCommand, "icaddress2", DbType.AnsiString, Address2);
            OraConnection.AddInParameter(dbCommand, "icaddress3", DbType.AnsiString, Address3);
            // City is bound before State here, the reverse of the region and zonal masters, and
            // only this master sends a country.
            OraConnection.AddInParameter(dbCommand, "iccity", DbType.AnsiString, City);
            OraConnection.AddInParameter(dbCommand, "icstate", DbType.AnsiString, State);
            OraConnection.AddInParameter(dbCommand, "iccountry", DbType.AnsiString, Country);
            // PinCode goes as icpin, the same name the region and zonal masters use for Pin.
            OraConnection.AddInParameter(dbCommand, "icpin", DbType.AnsiString, PinCode);
            ErrorMessage = OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
            return ErrorMessage;
        }
    }
}
