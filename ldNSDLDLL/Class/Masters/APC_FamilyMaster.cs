/*
 * Lists and maintains families through two dpnsdl procedures on OraConnection. FamilyMaster hands
 * its condition, paging row number and client-range filters to MasterProcedure.ConditionList and
 * keeps the resulting message in FamilyMaster_ErrorMessage, since it takes no ref parameter.
 * AddEditDelete builds its command directly and returns OraProcedure.ExecuteNonQuery's message as
 * its result.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The family master: the families (groups of clients) of the firm, and their entry, change and deletion.
    /// Runs on OraConnection, the caller's session; the list's message comes back in FamilyMaster_ErrorMessage.
    /// </summary>
    public class APC_FamilyMaster
    {
        /// <summary>
        /// Must be set before either method runs.
        /// </summary>
        public Database OraConnection { get; set; }

        /// <summary>
        /// Only FamilyMaster writes this, so it holds the message of the latest list call;
        /// AddEditDelete leaves it untouched.
        /// </summary>
        public string FamilyMaster_ErrorMessage { get; private set; }

        /// <summary>
        /// CurrentRowNo and the three condition strings go unchanged to
        /// MasterProcedure.ConditionList with the range values.
        /// </summary>
        public DataTable FamilyMaster(string LoginName, string Password, string DataString, int FirmNumber, int CurrentRowNo, string ConditionField,
                                      string ConditionString, string ConditionValue, string FiredFrom, string UDSClients, string FromName, string ToName,
                                      string FromClientCode, string ToClientCode)
        {
            // ConditionList reports through an out argument, and a property cannot be passed as
            // out, so the message goes through this local first.
            string vMessage;
            DataTable dtFamily = MasterProcedure.ConditionList(OraConnection, "dpnsdl.sp_familymaster", "cur_out_familymaster", FirmNumber, CurrentRowNo, ConditionField,
                                                            ConditionString, ConditionValue, FiredFrom, UDSClients, FromName, ToName, FromClientCode,
                                                            ToClientCode, out vMessage);
            // Set after the list returns and overwritten by every call.
            FamilyMaster_ErrorMessage = vMessage;
            return dtFamily;
        }

        /// <summary>
        /// There is no ErrorMessage parameter here; the procedure's message is the return value.
        /// </summary>
        public string AddEditDelete(string LoginName, string Password, string DataString, int FirmNumber, string EntryCode, string FamilyCode, string FamilyName,
                                    string BranchCode, string Address1, string Address2, string Address3, string Country, string State, string City, string Pin,
                                    string ContactPerson, string Designation, DateTime? ActivateDate, DateTime? DeactivateDate)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_familymasteraddeditdelete");
            // EntryCode is the imuact action code the procedure reads to choose add, edit or
            // delete.
            OraConnection.AddInParameter(dbCommand, "imuact", DbType.AnsiString, EntryCode);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icfamilycode", DbType.AnsiString, FamilyCode);
            OraConnection.AddInParameter(dbCommand, "icfamilyname", DbType.AnsiString, FamilyName);
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icaddress1", DbType.AnsiString, Address1);
            OraConnection.AddInParameter(dbCommand, "icaddress2", DbType.AnsiString, Address2);
            OraConnection.AddInParameter(dbCommand, "icaddress3", DbType.AnsiString, Address3);
            OraConnection.AddInParameter(dbCommand, "iccountry", DbType.AnsiString, Country);
            OraConnection.AddInParameter(dbCommand, "icstate", DbType.AnsiString, State);
            OraConnection.AddInParameter(dbCommand, "iccity", DbType.AnsiString, City);
            OraConnection.AddInParameter(dbCommand, "icpin", DbType.AnsiString, Pin);
            OraConnection.AddInParameter(dbCommand, "iccontactperson", DbType.AnsiString, ContactPerson);
            OraConnection.AddInParameter(dbCommand, "icdesignation", DbType.AnsiString, Designation);
            // Both dates are nullable, unlike those of the debarred entity master, so a caller may
            // pass null for either.
            OraConnection.AddInParameter(dbCommand, "idactivatedate", DbType.Date, ActivateDate);
            OraConnection.AddInParameter(dbCommand, "iddeactivatedate", DbType.Date, DeactivateDate);
            // The message is returned directly and is not copied into FamilyMaster_ErrorMessage.
            return OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
        }
    }
}
