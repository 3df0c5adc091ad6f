using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// How the masters' APC_ classes read a master's list: its procedure, given the firm and the form
    /// it is fired from, returns the rows in one cursor.
    /// </summary>
    internal static class MasterProcedure
    {
        public static DataTable List(Database OraConnection, string vProcedureName, int FirmNumber, string FiredFrom, string vCursorName, out string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand(vProcedureName);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, vCursorName, out ErrorMessage);
        }
    }
}
