/*
 * Fetches pledge transaction rows for a firm and period through one stored procedure and returns
 * them as a DataSet rather than a single table. The clients can be narrowed by branch, family code
 * range, group, UDS list, name range and client code range. Two flags are sent alongside these
 * filters.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The pledge transactions of a period for a range of clients. Runs on OraConnection, the caller's session; a
    /// failure comes back in the message.
    /// </summary>
    public class APC_PledgeTransactionStatement
    {
        public Database OraConnection { get; set; }

        public DataSet PledgeTransactionStatement(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                                  string FinancialYear, bool EntireClient, string BranchCode, string FromFamilyCode, string ToFamilyCode,
                                                  string GroupCode, string UDSClients, string FromName, string ToName, string FromClientCode,
                                                  string ToClientCode, bool IsBounceEmail, string FiredFrom, out string ErrorMessage)
        {
            // The two bool arguments, EntireClient and IsBounceEmail, go out as icentireclient and
            // icisbounceemail among the string filters.
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_pledgetransactionstatement",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idtodate", ToDate, "icfinancialyear", FinancialYear,
                "icentireclient", EntireClient, "icbranchcode", BranchCode, "icfromfamilycode", FromFamilyCode, "ictofamilycode", ToFamilyCode,
                "icgroupcode", GroupCode, "icudsclients", UDSClients, "icfromname", FromName, "ictoname", ToName,
                "icfromclientcode", FromClientCode, "ictoclientcode", ToClientCode, "icisbounceemail", IsBounceEmail, "icfiredfrom", FiredFrom);
            // ExecuteDataSet takes the cursor name after the out argument, the reverse of
            // ExecuteTable's order.
            return OraProcedure.ExecuteDataSet(OraConnection, dbCommand, out ErrorMessage, "cur_out_pledgetransaction");
        }
    }
}
