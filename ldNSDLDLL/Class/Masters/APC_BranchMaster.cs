using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The branch master: a page of branches from a row on, filtered on a field, or those of a range of clients. The
    /// message comes back in BranchMaster_ErrorMessage. Runs on OraConnection, the caller's session; a failure comes
    /// back in the message.
    /// </summary>
    public class APC_BranchMaster
    {
        public Database OraConnection { get; set; }

        public string BranchMaster_ErrorMessage { get; set; }

        public DataTable BranchMaster(string LoginName, string Password, string DataString, int FirmNumber, int CurrentRowNo, string ConditionField,
                                  string ConditionString, string ConditionValue, string FiredFrom, string UDSClients, string FromName,
                                  string ToName, string FromClientCode, string ToClientCode)
        {
            string vErrorMessage;
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_branchmaster",
                "infirmnumber", FirmNumber, "incurrentrowno", CurrentRowNo, "icconditionfield", ConditionField,
                "icconditionstring", ConditionString, "icconditionvalue", ConditionValue, "icfiredfrom", FiredFrom,
                "icudsclients", UDSClients, "icfromname", FromName, "ictoname", ToName,
                "icfromclientcode", FromClientCode, "ictoclientcode", ToClientCode);
            DataTable dtResult = OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_branchmaster", out vErrorMessage);
            BranchMaster_ErrorMessage = vErrorMessage;
            return dtResult;
        }
    }
}
