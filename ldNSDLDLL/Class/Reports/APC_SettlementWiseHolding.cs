/*
 * Fetches the settlement-wise holding table by handing every filter to one stored procedure in a
 * single call. OraCommand.Create builds the command from the procedure name followed by pairs of
 * parameter name and value, then OraProcedure.ExecuteTable runs it and supplies both the rows and
 * the error text.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The holding by settlement for a market and a range of settlements and clients. Runs on OraConnection, the
    /// caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_SettlementWiseHolding
    {
        public Database OraConnection { get; set; }

        /// <summary>
        /// OraConnection must be assigned before this is called. The result and ErrorMessage both
        /// come from ExecuteTable; unlike several report methods here, the message is an out
        /// parameter, so the caller need not initialise it.
        /// </summary>
        public DataTable SettlementWiseHolding(string LoginName, string Password, string DataString, DateTime FromDate, DateTime ToDate,
                                               bool IsClosingDate, string MarketCode, string FromSettlement, string ToSettlement,
                                               string FromClientCode, string ToClientCode, string UDSClients, string FromName, string ToName,
                                               int FirmNumber, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_settlementwiseholding",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idtodate", ToDate, "icisclosingdate", IsClosingDate,
                "icmarketcode", MarketCode, "icfromsettlement", FromSettlement, "ictosettlement", ToSettlement,
                "icfromclientcode", FromClientCode, "ictoclientcode", ToClientCode, "icudsclients", UDSClients,
                "icfromname", FromName, "ictoname", ToName, "icfiredfrom", FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_settlementwiseholding", out ErrorMessage);
        }
    }
}
