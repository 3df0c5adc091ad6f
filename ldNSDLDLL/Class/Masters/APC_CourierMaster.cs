/*
 * Lists and maintains couriers through two dpnsdl procedures on OraConnection. CourierMaster
 * builds a command, lets ClientRange.AddClients add the client-range parameters, adds icfiredfrom
 * and reads the cur_out_couriermaster ref cursor. AddEditDelete sends the action code and every
 * courier field as text and returns the message from OraProcedure.ExecuteNonQuery, which it also
 * stores in ErrorMessage.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The courier master: the couriers of the firm, and their entry, change and deletion.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_CourierMaster
    {
        /// <summary>
        /// Must be set before either method runs.
        /// </summary>
        public Database OraConnection { get; set; }

        /// <summary>
        /// ErrorMessage sits before the range parameters here, unlike the other list methods, so
        /// positional callers must pass it sixth.
        /// </summary>
        public DataTable CourierMaster(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string ErrorMessage,
                                       string UDSClients, string FromName, string ToName, string FromClientCode, string ToClientCode)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_couriermaster");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            // The range values go to ClientRange.AddClients, which adds its parameters to this
            // command after infirmnumber and before icfiredfrom.
            ClientRange.AddClients(OraConnection, dbCommand, UDSClients, FromName, ToName, FromClientCode, ToClientCode);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_couriermaster", out ErrorMessage);
        }

        /// <summary>
        /// The courier fields are sent under shorter procedure names: CourierAddress1 becomes
        /// icaddress1, CourierContactPersonName iccontactperson and CourierContactPersonDesignation
        /// icdesignation.
        /// </summary>
        public string AddEditDelete(string LoginName, string Password, string DataString, int FirmNumber, string EntryCode, string CourierCode, string CourierName,
                                    string CourierAddress1, string CourierAddress2, string CourierAddress3, string CourierCountry, string CourierState, string CourierCity,
                                    string CourierPin, string CourierPhone1, string CourierPhone2, string CourierFax, string CourierEmail,
                                    string CourierContactPersonName, string CourierContactPersonDesignation, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_couriermasteraddeditdelete");
            // EntryCode goes as imuact, the action parameter; the procedure reads it to choose
            // add, edit or delete.
            OraConnection.AddInParameter(dbCommand, "imuact", DbType.AnsiString, EntryCode);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "iccouriercode", DbType.AnsiString, CourierCode);
            OraConnection.AddInParameter(dbCommand, "iccouriername", DbType.AnsiString, CourierName);
            OraConnection.AddInParameter(dbCommand, "icaddress1", DbType.AnsiString, CourierAddress1);
            OraConnection.AddInParameter(dbCommand, "icaddress2", DbType.AnsiString, CourierAddress2);
            OraConnection.AddInParameter(dbCommand, "icaddress3", DbType.AnsiString, CourierAddress3);
            OraConnection.AddInParameter(dbCommand, "iccountry", DbType.AnsiString, CourierCountry);
            OraConnection.AddInParameter(dbCommand, "icstate", DbType.AnsiString, CourierState);
            OraConnection.AddInParameter(dbCommand, "iccity", DbType.AnsiString, CourierCity);
            // The pin is sent as text, so any leading zero in CourierPin reaches the procedure as
            // typed.
            OraConnection.AddInParameter(dbCommand, "icpin", DbType.AnsiString, CourierPin);
            OraConnection.AddInParameter(dbCommand, "icphone1", DbType.AnsiString, CourierPhone1);
            OraConnection.AddInParameter(dbCommand, "icphone2", DbType.AnsiString, CourierPhone2);
            OraConnection.AddInParameter(dbCommand, "icfax", DbType.AnsiString, CourierFax);
            OraConnection.AddInParameter(dbCommand, "icemail", DbType.AnsiString, CourierEmail);
            OraConnection.AddInParameter(dbCommand, "iccontactperson", DbType.AnsiString, CourierContactPersonName);
            OraConnection.AddInParameter(dbCommand, "icdesignation", DbType.AnsiString, CourierContactPersonDesignation);
            // The same string is stored in the ref parameter and returned, so callers may read
            // either one.
            ErrorMessage = OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
            return ErrorMessage;
        }
    }
}
