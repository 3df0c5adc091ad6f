/*
 * Runs dpnsdl.sp_digitalinstructionsimportdetails for one firm and period and returns the rows of
 * its output cursor. ReportCriteria.PeriodCommand builds the command with the firm and the dates.
 * This method only adds the instruction type and the caller tag before ExecuteTable runs it, so
 * these two parameters come after the period ones.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The digital instructions imported in a period. Runs on OraConnection, the caller's session; a
    /// failure comes back in the message.
    /// </summary>
    public class APC_DigitalInstructionsImportDetails
    {
        public Database OraConnection { get; set; }

        public DataTable DigitalInstructionsImportDetails(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate,
                                                          DateTime ToDate, string InstructionType, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_digitalinstructionsimportdetails", FirmNumber, FromDate, ToDate);
            OraConnection.AddInParameter(dbCommand, "icinstructiontype", DbType.AnsiString, InstructionType);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_digitalinstructionsimportdetails", out ErrorMessage);
        }
    }
}
