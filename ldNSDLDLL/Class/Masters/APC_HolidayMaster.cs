/*
 * Lists and maintains the holidays of one financial year for a firm through two stored procedures
 * on OraConnection. Unlike most masters here, the list builds its own command, because it must add
 * the financial year beside the firm number and FiredFrom, and it reads the result with
 * OraProcedure.ExecuteTable. AddEditDelete binds its fields and runs them with
 * OraProcedure.ExecuteNonQuery.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The holidays of a financial year, and their entry, change and deletion.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_HolidayMaster
    {
        public Database OraConnection { get; set; }

        public DataTable HolidayMaster(string LoginName, string Password, string DataString, int FirmNumber, string FinancialYear, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_holidaymaster");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            // The cursor name goes with the command to ExecuteTable, and ErrorMessage goes as an
            // out argument, so whatever the caller held in it is always replaced.
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_holidaymaster", out ErrorMessage);
        }

        public string AddEditDelete(string LoginName, string Password, string DataString, int FirmNumber, string EntryCode, string FinancialYear,
                                    string HolidayDate, string HolidayDescription, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_holidaymasteraddeditdelete");
            OraConnection.AddInParameter(dbCommand, "imuact", DbType.AnsiString, EntryCode);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            // HolidayDate is text and is not parsed here, so a date in any form reaches the
            // procedure as given.
            OraConnection.AddInParameter(dbCommand, "icholidaydate", DbType.AnsiString, HolidayDate);
            OraConnection.AddInParameter(dbCommand, "icholidaydescription", DbType.AnsiString, HolidayDescription);
            ErrorMessage = OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
            return ErrorMessage;
        }
    }
}
