/*
 * Fetches the bank master table for the user's firm through the external common-master loader,
 * passing the user's login, decrypted password, data string, the package selection flags and
 * FiredFrom. Any error message the loader returns is raised through ExceptionFormating.
 */
using System.Data;
using Model;
using Model.User;
using ldNSDLDLL.Class.Masters;
namespace DataAccessLayer.Masters.ViewDetail
{
    public class dalBankMaster : DALBase
    {
        public dalBankMaster(modUsers oUser)
            : base(oUser)
        {
        }
        /// <summary>
        /// Client is sent as true when either package.Client or package.OnlyClient is set, and
        /// CustomerStatus fills two argument positions. Only the table named "BankMaster" is
        /// returned; it is null if the DataSet holds no table of that name.
        /// </summary>
        public DataTable getAllBankDetail(Package package)
        {
            DataSet dtMasterBankDetail = new DataSet();
            string msg = string.Empty;
            APC_CommonMaster objCommonMasterDetail = new APC_CommonMaster { OraConnection = CurrentDatabase };

            dtMasterBankDetail = objCommonMasterDetail.GetCommonMaster(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password ), user.DataString, user.FirmNumber, package.Client || package.OnlyClient ? true : false, package.Branch, package.Family, package.ClientStatus,
                package.CustomerStatus, package.FeeMaster, package.GroupMaster, package.CustomerStatus, package.CustomerCategory, package.CustomerOccupation, package.BankAccountType, package.BillingFrequency,
                package.SMSDetails, package.Remissier, package.POA, package.Document, package.Dispatch, package.AnnualIncome, package.RiskCategory, package.StateMaster, package.BankMaster, package.CoparcenerMaster, package.AadhaarNonUpdationReasonMaster, user.FiredFrom, ref msg);
            if (ExceptionFormating.HasError(msg)) ExceptionFormating.SendException(msg);

            return dtMasterBankDetail.Tables["BankMaster"];

        }
    }
}
