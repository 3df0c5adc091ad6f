using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The statements' choice to send again to the clients whose e-mail bounced in a period.
    /// </summary>
    internal static class BounceEmail
    {
        public static void Add(Database OraConnection, DbCommand dbCommand, bool IsBounceEmail, DateTime FromDate, DateTime ToDate)
        {
            OraConnection.AddInParameter(dbCommand, "icbounceemail", DbType.AnsiString, OraTables.Flag(IsBounceEmail));
            OraConnection.AddInParameter(dbCommand, "idbounceemailfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idbounceemailtodate", DbType.Date, ToDate);
        }
    }
}
