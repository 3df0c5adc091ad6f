using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class
{
    /// <summary>
    /// The clients a report or a list is limited to, as the procedures take them: a branch and a range of families
    /// within a group, and a list of clients, a range of names or a range of codes.
    /// </summary>
    internal static class ClientRange
    {
        /// <summary>
        /// What a statement is asked for: every client, or the ones of the families and the clients given; their order,
        /// the financial year and the form it is asked from.
        /// </summary>
        public static void AddStatement(Database OraConnection, DbCommand dbCommand, bool EntireClient, string BranchCode, string FromFamilyCode,
                                        string ToFamilyCode, string GroupCode, string UDSClients, string FromName, string ToName, string FromClientCode,
                                        string ToClientCode, int SortOrder, string FinancialYear, string FiredFrom)
        {
            OraConnection.AddInParameter(dbCommand, "icentireclient", DbType.AnsiString, OraTables.Flag(EntireClient));
            AddFamilies(OraConnection, dbCommand, BranchCode, FromFamilyCode, ToFamilyCode, GroupCode);
            AddClients(OraConnection, dbCommand, UDSClients, FromName, ToName, FromClientCode, ToClientCode);
            OraConnection.AddInParameter(dbCommand, "insortorder", DbType.Int32, SortOrder);
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
        }

        public static void AddFamilies(Database OraConnection, DbCommand dbCommand, string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode)
        {
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icfromfamilycode", DbType.AnsiString, FromFamilyCode);
            OraConnection.AddInParameter(dbCommand, "ictofamilycode", DbType.AnsiString, ToFamilyCode);
            OraConnection.AddInParameter(dbCommand, "icgroupcode", DbType.AnsiString, GroupCode);
        }

        public static void AddClients(Database OraConnection, DbCommand dbCommand, string UDSClients, string FromName, string ToName,
                                      string FromClientCode, string ToClientCode)
        {
            OraConnection.AddInParameter(dbCommand, "icudsclients", DbType.AnsiString, UDSClients);
            OraConnection.AddInParameter(dbCommand, "icfromname", DbType.AnsiString, FromName);
            OraConnection.AddInParameter(dbCommand, "ictoname", DbType.AnsiString, ToName);
            OraConnection.AddInParameter(dbCommand, "icfromclientcode", DbType.AnsiString, FromClientCode);
            OraConnection.AddInParameter(dbCommand, "ictoclientcode", DbType.AnsiString, ToClientCode);
        }
    }
}
