/*
 * Runs dpnsdl.sp_highvaluetransactions for a firm and a period and returns the rows of its output
 * cursor. The results are narrowed by instruction type, by a from/to range of client names, by a
 * from/to range of client codes, and by the UDS clients value. The firm and dates are set by
 * ReportCriteria.PeriodCommand, and the range bounds are added here one by one as text, in from/to
 * pairs.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The transactions of high value in a period. Runs on OraConnection, the caller's session; a failure
    /// comes back in the message.
    /// </summary>
    public class APC_HighValueTransactions
    {
        public Database OraConnection { get; set; }

        public DataTable HighValueTransactions(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate,
                                               DateTime ToDate, string InstructionType, string FromClientName, string ToClientName, string FromCode,
                                               string ToCode, string UDSClients, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = ReportCriteria.PeriodCommand(OraConnection, "dpnsdl.sp_highvaluetransactions", FirmNumber, FromDate, ToDate);
            OraConnection.AddInParameter(dbCommand, "icinstructiontype", DbType.AnsiString, InstructionType);
            // Each bound is sent as given: nothing here checks that the from value sorts before
            // the to value, or fills in an empty one.
            OraConnection.AddInParameter(dbCommand, "icfromclientname", DbType.AnsiString, FromClientName);
            OraConnection.AddInParameter(dbCommand, "ictoclientname", DbType.AnsiString, ToClientName);
            OraConnection.AddInParameter(dbCommand, "icfromcode", DbType.AnsiString, FromCode);
            OraConnection.AddInParameter(dbCommand, "ictocode", DbType.AnsiString, ToCode);
            OraConnection.AddInParameter(dbCommand, "icudsclients", DbType.AnsiString, UDSClients);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_highvaluetransactions", out ErrorMessage);
        }
    }
}
