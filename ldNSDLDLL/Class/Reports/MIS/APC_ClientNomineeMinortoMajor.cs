/*
 * Lists the clients whose minor nominee becomes major within a period. It builds the stored
 * procedure command directly on OraConnection with the firm, branch and date range, and returns
 * the table that OraProcedure.ExecuteTable produces.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The clients whose minor nominee turns major in a period. Runs on OraConnection, the caller's
    /// session; a failure comes back in the message.
    /// </summary>
    public class APC_ClientNomineeMinortoMajor
    {
        public Database OraConnection { get; set; }

        /// <summary>
        /// Unlike the period reports that use PeriodCommand, this one adds the firm number and
        /// dates itself, with the branch placed between them. OraConnection must be set beforehand,
        /// and ErrorMessage is set by ExecuteTable.
        /// </summary>
        public DataTable ClientNomineeMinortoMajor(string LoginName, string Password, string DataString, int FirmNumber, string BranchCode,
                                                   DateTime FromDate, DateTime ToDate, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_clientnomineeminortomajor");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_clientnomineeminortomajor", out ErrorMessage);
        }
    }
}
