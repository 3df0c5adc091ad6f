using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The masters the forms fill their lists from, in one call: each flag asks for one master, and the
    /// data set holds a table per master, named after it (e.g. "BankMaster"). Runs on OraConnection.
    /// </summary>
    public class APC_CommonMaster
    {
        private static readonly string[] vMasterNames =
        {
            "Client", "Branch", "Family", "ClientStatus", "CustomerStatus", "FeeMaster", "GroupMaster", "CustomerSubStatus",
            "CustomerCategory", "CustomerOccupation", "BankAccountType", "BillingFrequency", "SMSDetails", "Remissier", "POA",
            "Document", "Dispatch", "AnnualIncome", "RiskCategory", "StateMaster", "BankMaster", "CoparcenerMaster",
            "AadhaarNonUpdationReasonMaster"
        };

        public Database OraConnection { get; set; }

        public DataSet GetCommonMaster(string LoginName, string Password, string DataString, int FirmNumber, bool Client, bool Branch, bool Family,
                                       bool ClientStatus, bool CustomerStatus, bool FeeMaster, bool GroupMaster, bool CustomerSubStatus,
                                       bool CustomerCategory, bool CustomerOccupation, bool BankAccountType, bool BillingFrequency, bool SMSDetails,
                                       bool Remissier, bool POA, bool Document, bool Dispatch, bool AnnualIncome, bool RiskCategory,
                                       bool StateMaster, bool BankMaster, bool CoparcenerMaster, bool AadhaarNonUpdationReasonMaster,
                                       string FiredFrom, ref string ErrorMessage)
        {
            bool[] vWanted =
            {
                Client, Branch, Family, ClientStatus, CustomerStatus, FeeMaster, GroupMaster, CustomerSubStatus, CustomerCategory,
                CustomerOccupation, BankAccountType, BillingFrequency, SMSDetails, Remissier, POA, Document, Dispatch, AnnualIncome,
                RiskCategory, StateMaster, BankMaster, CoparcenerMaster, AadhaarNonUpdationReasonMaster
            };
            string[] vCursorNames = new string[vMasterNames.Length];
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_commonmaster");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            for (int i = 0; i < vMasterNames.Length; i++)
            {
                OraConnection.AddInParameter(dbCommand, "ic" + vMasterNames[i].ToLower(), DbType.AnsiString, vWanted[i] ? "Y" : "N");
                vCursorNames[i] = "cur_out_" + vMasterNames[i].ToLower();
            }
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            DataSet ds = OraProcedure.ExecuteDataSet(OraConnection, dbCommand, out ErrorMessage, vCursorNames);
            if (ds != null)
                for (int i = 0; i < ds.Tables.Count && i < vMasterNames.Length; i++)
                    ds.Tables[i].TableName = vMasterNames[i];
            return ds;
        }
    }
}
