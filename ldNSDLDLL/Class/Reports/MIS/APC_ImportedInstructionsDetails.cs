/*
 * Runs dpnsdl.sp_importedinstructionsdetails for a firm, a period and an instruction type, and
 * returns the rows of its output cursor. It has the same shape as the digital instructions import
 * report; only the procedure and cursor names differ. A change to one of the two may therefore
 * need the same change in the other.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The instructions imported in a period. Runs on OraConnection, the caller's session; a failure comes
    /// back in the message.
    /// </summary>
    public class APC_ImportedInstructionsDetails
    {
        public Database OraConnection { get; set; }

        public DataTable ImportedInstructionsDetails(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate,
                                                     DateTime ToDate, string InstructionType, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_importedinstructionsdetails", FirmNumber, FromDate, ToDate);
            OraConnection.AddInParameter(dbCommand, "icinstructiontype", DbType.AnsiString, InstructionType);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_importedinstructionsdetails", out ErrorMessage);
        }
    }
}
