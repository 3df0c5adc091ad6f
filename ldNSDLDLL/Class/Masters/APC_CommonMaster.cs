/*
 * Loads many lookup masters in one call on the dpnsdl common-master procedure through
 * OraConnection. One flag parameter is built per master from two parallel arrays.
 * OraTables.ExecuteDataSet then receives the master names, which the summary gives as the table
 * names of the returned DataSet.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The masters a screen loads at once for its lists, each in a table named after it (BankMaster, ...);
    /// a master not chosen comes back empty. Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_CommonMaster
    {
        /// <summary>
        /// Must be assigned before GetCommonMaster runs.
        /// </summary>
        public Database OraConnection { get; set; }

        public DataSet GetCommonMaster(string LoginName, string Password, string DataString, int FirmNumber, bool Client, bool Branch, bool Family,
                                       bool ClientStatus, bool CustomerStatus, bool FeeMaster, bool GroupMaster, bool CustomerSubStatus,
                                       bool CustomerCategory, bool CustomerOccupation, bool BankAccountType, bool BillingFrequency, bool SMSDetails,
                                       bool Remissier, bool POA, bool Document, bool Dispatch, bool AnnualIncome, bool RiskCategory, bool StateMaster,
                                       bool BankMaster, bool CoparcenerMaster, bool AadhaarNonUpdationReasonMaster, string FiredFrom, ref string ErrorMessage)
        {
            // The order here is the order of parameters and of returned table names. It must match
            // vChosen position by position: both arrays hold 23 entries, and a master added to
            // only one array would misalign the flags or index past the shorter array.
            string[] vMasters = { "Client", "Branch", "Family", "ClientStatus", "CustomerStatus", "FeeMaster", "GroupMaster", "CustomerSubStatus",
                                  "CustomerCategory", "CustomerOccupation", "BankAccountType", "BillingFrequency", "SMSDetails", "Remissier", "POA",
                                  "Document", "Dispatch", "AnnualIncome", "RiskCategory", "StateMaster", "BankMaster", "CoparcenerMaster",
                                  "AadhaarNonUpdationReasonMaster" };
            bool[] vChosen = { Client, Branch, Family, ClientStatus, CustomerStatus, FeeMaster, GroupMaster, CustomerSubStatus, CustomerCategory,
                               CustomerOccupation, BankAccountType, BillingFrequency, SMSDetails, Remissier, POA, Document, Dispatch, AnnualIncome,
                               RiskCategory, StateMaster, BankMaster, CoparcenerMaster, AadhaarNonUpdationReasonMaster };

            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_commonmaster");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            // The name is ic plus the master's name lower-cased, so BankMaster becomes
            // icbankmaster and AadhaarNonUpdationReasonMaster becomes
            // icaadhaarnonupdationreasonmaster; the value comes from OraTables.Flag of the
            // matching bool.
            for (int i = 0; i < vMasters.Length; i++)
                OraConnection.AddInParameter(dbCommand, "ic" + vMasters[i].ToLowerInvariant(), DbType.AnsiString, OraTables.Flag(vChosen[i]));
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            // vMasters is passed on so the result's tables can carry the same names used for the
            // flags.
            return OraTables.ExecuteDataSet(OraConnection, dbCommand, out ErrorMessage, vMasters);
        }
    }
}
