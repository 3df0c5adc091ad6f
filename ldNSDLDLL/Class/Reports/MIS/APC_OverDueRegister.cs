/*
 * Calls dpnsdl.sp_overdueregister for a firm and returns the rows of its output cursor, building
 * the command directly on OraConnection. The instruction type is the second parameter, ahead of
 * the dates. After the dates come the client code range, the client name range, the UDS clients
 * value and the branch, each as a named in-parameter.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The instructions overdue for execution in a period. Runs on OraConnection, the caller's session; a
    /// failure comes back in the message.
    /// </summary>
    public class APC_OverDueRegister
    {
        public Database OraConnection { get; set; }

        public DataTable OverDueRegister(string LoginName, string Password, string DataString, int FirmNumber, string InstructionType,
                                         DateTime FromDate, DateTime ToDate, string FromClientCode, string ToClientCode, string FromClientName,
                                         string ToClientName, string UDSClients, string BranchCode, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_overdueregister");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icinstructiontype", DbType.AnsiString, InstructionType);
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            // Codes and names are both sent, each as a from/to pair taken as given, so the
            // procedure receives all four bounds even when the caller fills only one range.
            OraConnection.AddInParameter(dbCommand, "icfromclientcode", DbType.AnsiString, FromClientCode);
            OraConnection.AddInParameter(dbCommand, "ictoclientcode", DbType.AnsiString, ToClientCode);
            OraConnection.AddInParameter(dbCommand, "icfromclientname", DbType.AnsiString, FromClientName);
            OraConnection.AddInParameter(dbCommand, "ictoclientname", DbType.AnsiString, ToClientName);
            OraConnection.AddInParameter(dbCommand, "icudsclients", DbType.AnsiString, UDSClients);
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            // ErrorMessage comes in by ref and goes to ExecuteTable as out, so any text the caller
            // left in it is replaced.
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_overdueregister", out ErrorMessage);
        }
    }
}
