/*
 * Runs the charges register procedure for one kind of charge over a period and returns its rows.
 * ReportCriteria.PeriodCommand creates the command from the procedure name, firm number and dates.
 * The kind of charge, branch, family range, group, UDS list and client name and code ranges are
 * then appended as text parameters, before OraProcedure.ExecuteTable executes the command and
 * fills the error message.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The register of one kind of charges (account opening, demat, remat, custodian, pledge, STP) for a
    /// period. Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ChargesRegister
    {
        /// <summary>
        /// The kind is sent as the member's name: for example Pledge_Setup_Charges becomes the text
        /// Pledge_Setup_Charges, underscores included. A renamed member therefore sends a different
        /// value, while the numeric order plays no part.
        /// </summary>
        public enum ChargesRegisterType
        {
            Opening_Charges,
            Demat_Charges,
            Custodian_Charges,
            Remat_Charges,
            Pledge_Setup_Charges,
            Pledge_Cancellation_Charges,
            STP_Charges
        }

        public Database OraConnection { get; set; }

        /// <summary>
        /// OraConnection must be set first; it is both passed to PeriodCommand and used to add
        /// every later parameter.
        /// </summary>
        public DataTable ChargesRegister(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                         ChargesRegisterType RegisterType, string BranchCode, string FromFamilyCode, string ToFamilyCode,
                                         string GroupCode, string UDSClients, string FromClientName, string ToClientName, string FromClientCode,
                                         string ToClientCode, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_chargesregister", FirmNumber, FromDate, ToDate);
            OraConnection.AddInParameter(dbCommand, "icregistertype", DbType.AnsiString, RegisterType.ToString());
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icfromfamilycode", DbType.AnsiString, FromFamilyCode);
            OraConnection.AddInParameter(dbCommand, "ictofamilycode", DbType.AnsiString, ToFamilyCode);
            OraConnection.AddInParameter(dbCommand, "icgroupcode", DbType.AnsiString, GroupCode);
            OraConnection.AddInParameter(dbCommand, "icudsclients", DbType.AnsiString, UDSClients);
            OraConnection.AddInParameter(dbCommand, "icfromclientname", DbType.AnsiString, FromClientName);
            OraConnection.AddInParameter(dbCommand, "ictoclientname", DbType.AnsiString, ToClientName);
            OraConnection.AddInParameter(dbCommand, "icfromclientcode", DbType.AnsiString, FromClientCode);
            OraConnection.AddInParameter(dbCommand, "ictoclientcode", DbType.AnsiString, ToClientCode);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            // The table and ErrorMessage both come from ExecuteTable, which is given the cursor
            // name written here.
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_chargesregister", out ErrorMessage);
        }
    }
}
