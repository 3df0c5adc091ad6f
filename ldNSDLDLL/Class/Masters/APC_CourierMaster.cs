using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The courier master: the couriers, or those serving a range of clients. Runs on OraConnection, the caller's
    /// session; a failure comes back in the message.
    /// </summary>
    public class APC_CourierMaster
    {
        public Database OraConnection { get; set; }

        public DataTable CourierMaster(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string ErrorMessage,
                                       string UDSClients, string FromName, string ToName, string FromClientCode, string ToClientCode)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_couriermaster",
                "infirmnumber", FirmNumber, "icfiredfrom", FiredFrom, "icudsclients", UDSClients, "icfromname", FromName,
                "ictoname", ToName, "icfromclientcode", FromClientCode, "ictoclientcode", ToClientCode);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_couriermaster", out ErrorMessage);
        }
    }
}
