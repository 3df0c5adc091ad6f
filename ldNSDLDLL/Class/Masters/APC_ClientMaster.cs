using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The client master: a page of clients from a row on, filtered on a field, or those of a range of branches,
    /// families, groups, clients and opening dates, in the table ClientMaster. Runs on OraConnection, the caller's
    /// session; a failure comes back in the message.
    /// </summary>
    public class APC_ClientMaster
    {
        public Database OraConnection { get; set; }

        public DataSet ClientDetails(string LoginName, string Password, string DataString, int FirmNumber, int CurrentRowNo, string ConditionField,
                                     string ConditionString, string ConditionValue, bool ViewSignature, string FiredFrom, ref string ErrorMessage,
                                     string BranchCode = "", string FromFamilyCode = "", string ToFamilyCode = "", string GroupCode = "",
                                     string UDSClients = "", string FromName = "", string ToName = "", string FromClientCode = "",
                                     string ToClientCode = "", bool OnlyClientMaster = false, DateTime? FromDate = null, DateTime? ToDate = null)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_clientdetails",
                "infirmnumber", FirmNumber, "incurrentrowno", CurrentRowNo, "icconditionfield", ConditionField,
                "icconditionstring", ConditionString, "icconditionvalue", ConditionValue, "icviewsignature", ViewSignature,
                "icfiredfrom", FiredFrom, "icbranchcode", BranchCode, "icfromfamilycode", FromFamilyCode, "ictofamilycode", ToFamilyCode,
                "icgroupcode", GroupCode, "icudsclients", UDSClients, "icfromname", FromName, "ictoname", ToName,
                "icfromclientcode", FromClientCode, "ictoclientcode", ToClientCode, "iconlyclientmaster", OnlyClientMaster,
                "idfromdate", FromDate, "idtodate", ToDate);
            DataSet dsResult = OraProcedure.ExecuteDataSet(OraConnection, dbCommand, out ErrorMessage, "cur_out_clientmaster");
            if (dsResult != null)
                dsResult.Tables[0].TableName = "ClientMaster";
            return dsResult;
        }
    }
}
