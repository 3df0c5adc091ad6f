using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The in-parameters of a report procedure that chooses clients (or accounts) by a code range, a name range
    /// or a list of codes (UDS).
    /// </summary>
    internal static class ClientRange
    {
        public static void AddInParameters(Database OraConnection, DbCommand dbCommand, string FromClientCode, string ToClientCode,
                                           string FromClientName, string ToClientName, string UDSClients)
        {
            OraConnection.AddInParameter(dbCommand, "icfromclientcode", DbType.AnsiString, FromClientCode);
            OraConnection.AddInParameter(dbCommand, "ictoclientcode", DbType.AnsiString, ToClientCode);
            OraConnection.AddInParameter(dbCommand, "icfromclientname", DbType.AnsiString, FromClientName);
            OraConnection.AddInParameter(dbCommand, "ictoclientname", DbType.AnsiString, ToClientName);
            OraConnection.AddInParameter(dbCommand, "icudsclients", DbType.AnsiString, UDSClients);
        }
    }
}
