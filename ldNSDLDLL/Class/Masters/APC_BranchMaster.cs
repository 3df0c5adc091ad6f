/*
 * Lists the firm's branches, and enters, changes or deletes one branch, both through stored
 * procedures on OraConnection. BranchMaster passes the firm, the current row number, the condition
 * and the client-range filters to MasterProcedure.ConditionList, along with dpnsdl.sp_branchmaster
 * and its cursor cur_out_branchmaster. It keeps the returned message in BranchMaster_ErrorMessage
 * and returns the table. AddEditDelete sends one branch's fields and the action code to
 * dpnsdl.sp_branchmasteraddeditdelete, and returns the string that OraProcedure.ExecuteNonQuery
 * gives back. The two methods share only the connection; only the list method writes the message
 * property.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The branch master: the branches of the firm, and their entry, change and deletion.
    /// Runs on OraConnection, the caller's session; the list's message comes back in BranchMaster_ErrorMessage.
    /// </summary>
    public class APC_BranchMaster
    {
        /// <summary>
        /// Must be set before either method is called, since both use it to build and run their
        /// commands.
        /// </summary>
        public Database OraConnection { get; set; }

        /// <summary>
        /// Holds the message from the latest BranchMaster call only; AddEditDelete neither sets nor
        /// clears it, and each list call overwrites it.
        /// </summary>
        public string BranchMaster_ErrorMessage { get; private set; }

        public DataTable BranchMaster(string LoginName, string Password, string DataString, int FirmNumber, int CurrentRowNo, string ConditionField,
                                      string ConditionString, string ConditionValue, string FiredFrom, string UDSClients, string FromName, string ToName,
                                      string FromClientCode, string ToClientCode)
        {
            // A property cannot be passed as an out argument, so the message lands in this local
            // and is copied to the property afterwards.
            string vMessage;
            // CurrentRowNo, the condition field, string and value, and the from/to name and client
            // code bounds are passed through unchanged; the procedure decides how they narrow the
            // list.
            DataTable dtBranch = MasterProcedure.ConditionList(OraConnection, "dpnsdl.sp_branchmaster", "cur_out_branchmaster", FirmNumber, CurrentRowNo, ConditionField,
                                                            ConditionString, ConditionValue, FiredFrom, UDSClients, FromName, ToName, FromClientCode,
                                                            ToClientCode, out vMessage);
            BranchMaster_ErrorMessage = vMessage;
            return dtBranch;
        }

        public string AddEditDelete(string LoginName, string Password, string DataString, int FirmNumber, string EntryCode, string BranchCode, string BranchName,
                                    string BranchAddress1, string BranchAddress2, string BranchAddress3, string BranchCity, string BranchState, string BranchCountry,
                                    string BranchZip, string BranchPhone1, string BranchFax, string BranchEmail, string RegionCode, DateTime? ActivateDate,
                                    DateTime? DeactivateDate, string Remarks, string BranchStatus, string ContactPerson, string Designation, string PersonTrainedIn)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_branchmasteraddeditdelete");
            // EntryCode is the action code sent as imuact; the same set of fields is sent whether
            // a branch is being entered, changed or deleted.
            OraConnection.AddInParameter(dbCommand, "imuact", DbType.AnsiString, EntryCode);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icbranchname", DbType.AnsiString, BranchName);
            OraConnection.AddInParameter(dbCommand, "icaddress1", DbType.AnsiString, BranchAddress1);
            OraConnection.AddInParameter(dbCommand, "icaddress2", DbType.AnsiString, BranchAddress2);
            OraConnection.AddInParameter(dbCommand, "icaddress3", DbType.AnsiString, BranchAddress3);
            OraConnection.AddInParameter(dbCommand, "iccity", DbType.AnsiString, BranchCity);
            OraConnection.AddInParameter(dbCommand, "icstate", DbType.AnsiString, BranchState);
            OraConnection.AddInParameter(dbCommand, "iccountry", DbType.AnsiString, BranchCountry);
            OraConnection.AddInParameter(dbCommand, "iczip", DbType.AnsiString, BranchZip);
            OraConnection.AddInParameter(dbCommand, "icphone1", DbType.AnsiString, BranchPhone1);
            OraConnection.AddInParameter(dbCommand, "icfax", DbType.AnsiString, BranchFax);
            OraConnection.AddInParameter(dbCommand, "icemail", DbType.AnsiString, BranchEmail);
            OraConnection.AddInParameter(dbCommand, "icrocode", DbType.AnsiString, RegionCode);
            // Both dates are nullable, and a null date is passed on as null, with no default put
            // in its place here.
            OraConnection.AddInParameter(dbCommand, "idactivatedate", DbType.Date, ActivateDate);
            OraConnection.AddInParameter(dbCommand, "iddeactivatedate", DbType.Date, DeactivateDate);
            OraConnection.AddInParameter(dbCommand, "icremarks", DbType.AnsiString, Remarks);
            OraConnection.AddInParameter(dbCommand, "icbranchstatus", DbType.AnsiString, BranchStatus);
            OraConnection.AddInParameter(dbCommand, "iccontactperson", DbType.AnsiString, ContactPerson);
            OraConnection.AddInParameter(dbCommand, "icdesignation", DbType.AnsiString, Designation);
            OraConnection.AddInParameter(dbCommand, "icpersontrainedin", DbType.AnsiString, PersonTrainedIn);
            // The returned string is whatever OraProcedure.ExecuteNonQuery gives back; nothing in
            // this method inspects it.
            return OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
        }
    }
}
