using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Exports
{
    /// <summary>
    /// Exports the scanned images of the delivery instruction slips of one kind issued from a date to
    /// the local output path. Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ExportDISScanedImage
    {
        public enum DISExportType
        {
            All,
            LDC,
            LN,
            SAC,
            TRN,
            SAT,
            NOMR,
            SSA
        }

        public Database OraConnection { get; set; }

        public string ExportDISScanedImage(string LoginName, string Password, string DataString, DISExportType DisType, DateTime FromDate, string DPID,
                                           int FirmNumber, string FiredFrom, string LocalOutputPath, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_exportdisscanedimage");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icdistype", DbType.AnsiString, DisType.ToString());
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "icdpid", DbType.AnsiString, DPID);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            OraConnection.AddInParameter(dbCommand, "iclocaloutputpath", DbType.AnsiString, LocalOutputPath);
            ErrorMessage = OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
            return ErrorMessage;
        }
    }
}
