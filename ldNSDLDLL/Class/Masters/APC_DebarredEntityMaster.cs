/*
 * Lists and maintains debarred entities through two dpnsdl procedures on OraConnection. The list
 * delegates to MasterProcedure.List with the procedure and cursor names. AddEditDelete builds its
 * command directly, sending Action as imuact with typed values, and returns the message from
 * OraProcedure.ExecuteNonQuery, also storing it in ErrorMessage.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The entities debarred by SEBI: the list, and an entity added, edited or deleted. Runs on OraConnection.
    /// </summary>
    public class APC_DebarredEntityMaster
    {
        /// <summary>
        /// Must be set before either method runs.
        /// </summary>
        public Database OraConnection { get; set; }

        public DataTable DebarredEntityMaster(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string ErrorMessage)
        {
            // Only the firm number, FiredFrom and the cursor name reach MasterProcedure.List.
            return MasterProcedure.List(OraConnection, "dpnsdl.sp_debarredentitymaster", FirmNumber, FiredFrom, "cur_out_debarredentitymaster", out ErrorMessage);
        }

        public string AddEditDelete(string LoginName, string Password, string DataString, int FirmNumber, string Action, int Code,
                                    string AccountName, string Address1, string Address2, string Address3, string City, int PinCode,
                                    string PANNumber, string Telephone1, string Telephone2, DateTime StartDate, DateTime EndDate,
                                    string Remark, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_debarredentityaddeditdelete");
            // Action is the imuact action code the procedure reads to choose add, edit or delete.
            OraConnection.AddInParameter(dbCommand, "imuact", DbType.AnsiString, Action);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            // Code goes as a number and identifies the entity.
            OraConnection.AddInParameter(dbCommand, "incode", DbType.Int32, Code);
            OraConnection.AddInParameter(dbCommand, "icaccountname", DbType.AnsiString, AccountName);
            OraConnection.AddInParameter(dbCommand, "icaddress1", DbType.AnsiString, Address1);
            OraConnection.AddInParameter(dbCommand, "icaddress2", DbType.AnsiString, Address2);
            OraConnection.AddInParameter(dbCommand, "icaddress3", DbType.AnsiString, Address3);
            OraConnection.AddInParameter(dbCommand, "iccity", DbType.AnsiString, City);
            // PinCode goes as DbType.Int32, unlike the text pins of the courier and family
            // masters, so an int-typed pin is what the procedure receives.
            OraConnection.AddInParameter(dbCommand, "inpincode", DbType.Int32, PinCode);
            OraConnection.AddInParameter(dbCommand, "icpannumber", DbType.AnsiString, PANNumber);
            OraConnection.AddInParameter(dbCommand, "ictelephone1", DbType.AnsiString, Telephone1);
            OraConnection.AddInParameter(dbCommand, "ictelephone2", DbType.AnsiString, Telephone2);
            // StartDate and EndDate are not nullable, so every call sends both dates.
            OraConnection.AddInParameter(dbCommand, "idstartdate", DbType.Date, StartDate);
            OraConnection.AddInParameter(dbCommand, "idenddate", DbType.Date, EndDate);
            OraConnection.AddInParameter(dbCommand, "icremark", DbType.AnsiString, Remark);
            // The chained assignment sets ErrorMessage and returns the same string.
            return ErrorMessage = OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
        }
    }
}
