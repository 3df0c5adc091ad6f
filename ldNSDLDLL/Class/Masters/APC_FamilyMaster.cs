using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The family master: a page of families from a row on, filtered on a field, or those of a range of clients. The
    /// message comes back in FamilyMaster_ErrorMessage. Runs on OraConnection, the caller's session; a failure comes
    /// back in the message.
    /// </summary>
    public class APC_FamilyMaster
    {
        public Database OraConnection { get; set; }

        public string FamilyMaster_ErrorMessage { get; set; }

        public DataTable FamilyMaster(string LoginName, string Password, string DataString, int FirmNumber, int CurrentRowNo, string ConditionField,
                                  string ConditionString, string ConditionValue, string FiredFrom, string UDSClients, string FromName,
                                  string ToName, string FromClientCode, string ToClientCode)
        {
            string vErrorMessage;
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_familymaster",
                "infirmnumber", FirmNumber, "incurrentrowno", CurrentRowNo, "icconditionfield", ConditionField,
                "icconditionstring", ConditionString, "icconditionvalue", ConditionValue, "icfiredfrom", FiredFrom,
                "icudsclients", UDSClients, "icfromname", FromName, "ictoname", ToName,
                "icfromclientcode", FromClientCode, "ictoclientcode", ToClientCode);
            DataTable dtResult = OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_familymaster", out vErrorMessage);
            FamilyMaster_ErrorMessage = vErrorMessage;
            return dtResult;
        }
    }
}
