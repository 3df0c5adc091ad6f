using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Imports
{
    /// <summary>
    /// What the import procedures share: the firm, the form, and where on the database server the file is
    /// read from and the result written to, with the server's own login to move them.
    /// </summary>
    internal static class ImportProcedure
    {
        public static DbCommand Command(Database OraConnection, string vProcedureName, int FirmNumber, string FiredFrom, string ServerOutputLocation,
                                        string ServerDownloadLocation, string DBServerUserName, string DBServerPassword)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand(vProcedureName);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            OraConnection.AddInParameter(dbCommand, "icserveroutputlocation", DbType.AnsiString, ServerOutputLocation);
            OraConnection.AddInParameter(dbCommand, "icserverdownloadlocation", DbType.AnsiString, ServerDownloadLocation);
            OraConnection.AddInParameter(dbCommand, "icdbserverusername", DbType.AnsiString, DBServerUserName);
            OraConnection.AddInParameter(dbCommand, "icdbserverpassword", DbType.AnsiString, DBServerPassword);
            return dbCommand;
        }
    }
}
