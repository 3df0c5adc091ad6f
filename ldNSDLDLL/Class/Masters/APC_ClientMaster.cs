using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The client master: the details of the clients a search names (a condition on a field, from a row on)
    /// or a report's criteria choose (branch, family, group, client and name ranges, UDS list, opening period),
    /// in the table ClientMaster. Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ClientMaster
    {
        public Database OraConnection { get; set; }

        public DataSet ClientDetails(string LoginName, string Password, string DataString, int FirmNumber, int CurrentRowNo,
                                     string ConditionField, string ConditionString, string ConditionValue, bool ViewSignature, string FiredFrom,
                                     ref string ErrorMessage, string BranchCode = "", string FromFamilyCode = "", string ToFamilyCode = "",
                                     string GroupCode = "", string UDSClients = "", string FromName = "", string ToName = "",
                                     string FromClientCode = "", string ToClientCode = "", bool OnlyClientMaster = false,
                                     DateTime? FromDate = null, DateTime? ToDate = null)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_clientdetails");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "incurrentrowno", DbType.Int32, CurrentRowNo);
            OraConnection.AddInParameter(dbCommand, "icconditionfield", DbType.AnsiString, ConditionField);
            OraConnection.AddInParameter(dbCommand, "icconditionstring", DbType.AnsiString, ConditionString);
            OraConnection.AddInParameter(dbCommand, "icconditionvalue", DbType.AnsiString, ConditionValue);
            OraConnection.AddInParameter(dbCommand, "icviewsignature", DbType.AnsiString, ViewSignature ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icfromfamilycode", DbType.AnsiString, FromFamilyCode);
            OraConnection.AddInParameter(dbCommand, "ictofamilycode", DbType.AnsiString, ToFamilyCode);
            OraConnection.AddInParameter(dbCommand, "icgroupcode", DbType.AnsiString, GroupCode);
            OraConnection.AddInParameter(dbCommand, "icudsclients", DbType.AnsiString, UDSClients);
            OraConnection.AddInParameter(dbCommand, "icfromclientname", DbType.AnsiString, FromName);
            OraConnection.AddInParameter(dbCommand, "ictoclientname", DbType.AnsiString, ToName);
            OraConnection.AddInParameter(dbCommand, "icfromclientcode", DbType.AnsiString, FromClientCode);
            OraConnection.AddInParameter(dbCommand, "ictoclientcode", DbType.AnsiString, ToClientCode);
            OraConnection.AddInParameter(dbCommand, "iconlyclientmaster", DbType.AnsiString, OnlyClientMaster ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            DataSet ds = OraProcedure.ExecuteDataSet(OraConnection, dbCommand, out ErrorMessage, "cur_out_clientmaster");
            if (ds != null)
                ds.Tables[0].TableName = "ClientMaster";
            return ds;
        }
    }
}
