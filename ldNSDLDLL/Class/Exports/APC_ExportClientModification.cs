using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Exports
{
    /// <summary>
    /// Exports the verified client modifications to the depository's file. Runs on OraConnection, the
    /// caller's session; the procedure writes the file in the server's output path and moves it to the
    /// local path with the database server's login. A failure comes back in the message.
    /// </summary>
    public class APC_ExportClientModification
    {
        public Database OraConnection { get; set; }

        public string ExportClientModification(string LoginName, string Password, string DataString, string FileName, int FirmNumber, string FiredFrom,
                                               string ServerOutputPath, string LocalOutputPath, string DBServerUserName, string DBServerPassword, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_exportclientmodification");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icfilename", DbType.AnsiString, FileName);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            OraConnection.AddInParameter(dbCommand, "icserveroutputpath", DbType.AnsiString, ServerOutputPath);
            OraConnection.AddInParameter(dbCommand, "iclocaloutputpath", DbType.AnsiString, LocalOutputPath);
            OraConnection.AddInParameter(dbCommand, "icdbserverusername", DbType.AnsiString, DBServerUserName);
            OraConnection.AddInParameter(dbCommand, "icdbserverpassword", DbType.AnsiString, DBServerPassword);
            ErrorMessage = OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
            return ErrorMessage;
        }
    }
}
