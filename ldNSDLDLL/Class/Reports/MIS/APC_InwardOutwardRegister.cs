/*
 * Runs dpnsdl.sp_inwardoutwardregister for a firm and a period, filtered by a document code, a
 * dispatch code and a flag, and returns the rows of its output cursor.
 * ReportCriteria.PeriodCommand supplies the firm and the dates, and the two codes are sent as
 * integers.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The register of the documents received and dispatched in a period. Runs on OraConnection, the
    /// caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_InwardOutwardRegister
    {
        public Database OraConnection { get; set; }

        public DataTable InwardOutwardRegister(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate,
                                               DateTime ToDate, int DocumentCode, int DispatchCode, string Flag, string FiredFrom,
                                               ref string ErrorMessage)
        {
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_inwardoutwardregister", FirmNumber, FromDate, ToDate);
            OraConnection.AddInParameter(dbCommand, "indocumentcode", DbType.Int32, DocumentCode);
            OraConnection.AddInParameter(dbCommand, "indispatchcode", DbType.Int32, DispatchCode);
            OraConnection.AddInParameter(dbCommand, "icflag", DbType.AnsiString, Flag);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            // ErrorMessage is taken by ref but passed on as out, so any earlier text the caller
            // put in it is overwritten by ExecuteTable.
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_inwardoutwardregister", out ErrorMessage);
        }
    }
}
