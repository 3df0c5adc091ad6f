using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The criteria that many MIS report procedures take alike: the firm and the period first.
    /// </summary>
    internal static class ReportCriteria
    {
        public static DbCommand PeriodCommand(Database OraConnection, string vProcedure, int FirmNumber, DateTime FromDate, DateTime ToDate)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand(vProcedure);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            return dbCommand;
        }
    }
}
