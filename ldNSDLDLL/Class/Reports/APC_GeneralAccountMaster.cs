using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The general account master, by account code or name range or UDS list.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_GeneralAccountMaster
    {
        public Database OraConnection { get; set; }

        public DataTable GeneralAccountMaster(string LoginName, string Password, string DataString, int FirmNumber,
                                              string FromClientCode, string ToClientCode, string FromClientName, string ToClientName,
                                              string UDSClients, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_generalaccountmaster");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            ClientRange.AddClients(OraConnection, dbCommand, UDSClients, FromClientName, ToClientName, FromClientCode, ToClientCode);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_generalaccountmaster", out ErrorMessage);
        }
    }
}
