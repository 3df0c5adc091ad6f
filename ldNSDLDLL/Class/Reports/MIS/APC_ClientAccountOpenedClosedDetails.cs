/*
 * Returns the accounts opened or closed in a period. PeriodCommand supplies the firm and date
 * criteria, then the branch, an active-client flag and the account type are added, and
 * OraProcedure.ExecuteTable runs the procedure and reports any failure.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The accounts opened, or closed, in a period. Runs on OraConnection, the caller's session; a failure
    /// comes back in the message.
    /// </summary>
    public class APC_ClientAccountOpenedClosedDetails
    {
        /// <summary>
        /// Only the name of the member matters to the database: the members can be reordered
        /// without effect, but a rename changes the value sent.
        /// </summary>
        public enum AccountType
        {
            Opened,
            Closed
        }

        public Database OraConnection { get; set; }

        public DataTable ClientAccountOpenedClosedDetails(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate,
                                                          DateTime ToDate, string BranchCode, bool IsActiveClient, AccountType Type,
                                                          string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_clientaccountopenedcloseddetails", FirmNumber, FromDate, ToDate);
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            // The flag is one character: true sends Y and false sends N.
            OraConnection.AddInParameter(dbCommand, "icisactiveclient", DbType.AnsiString, IsActiveClient ? "Y" : "N");
            // The enum name is sent, so AccountType.Closed arrives as the text Closed.
            OraConnection.AddInParameter(dbCommand, "ictype", DbType.AnsiString, Type.ToString());
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_clientaccountopenedcloseddetails", out ErrorMessage);
        }
    }
}
