using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The nominee register: the nominees registered in a period, of a branch or all, by client code or name range or UDS list.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_NomineeRegister
    {
        public Database OraConnection { get; set; }

        public DataTable NomineeRegister(string LoginName, string Password, string DataString, int FirmNumber,
                                         DateTime FromDate, DateTime ToDate, string BranchCode, string FromClientCode, string ToClientCode,
                                         string FromClientName, string ToClientName, string UDSClients, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_nomineeregister");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            ClientRange.AddClients(OraConnection, dbCommand, UDSClients, FromClientName, ToClientName, FromClientCode, ToClientCode);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_nomineeregister", out ErrorMessage);
        }
    }
}
