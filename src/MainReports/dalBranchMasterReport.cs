/*
 * Serves four master-report reads, for branch, family, client and courier. Each builds its APC_
 * component, points it at CurrentDatabase and passes the user's login, decrypted password, data
 * string, firm number and FiredFrom. The UDSClients value and the name and client-code ranges come
 * from modBranchMasterReport. The branch and family components expose an error-message property
 * read after the call, while the client and courier components fill a ref message; every message
 * goes through ExceptionFormating.HasError and SendException.
 */
using System.Data;

using Model.MainReports.Masters;
using Model.Settings;
using Model.User;
using ldNSDLDLL.Class.Masters;
using Model.MainReports;

namespace DataAccessLayer.MainReports
{
    public class dalBranchMasterReport : DALBase
    {
        public dalBranchMasterReport(modUsers oUser)
            : base(oUser)
        {
        }

        /// <summary>
        /// getBranchDetails
        /// </summary>
        /// <param name="vmodBranchMasterReport">vmodBranchMasterReport</param>
        /// <returns>dtblBranchDetails</returns>
        public DataTable getBranchDetails(modBranchMasterReport vmodBranchMasterReport)
        {
            DataTable dtblBranchDetails = new DataTable();

            APC_BranchMaster oAPC_BranchMaster = new APC_BranchMaster();
            oAPC_BranchMaster.OraConnection = CurrentDatabase;

            // The 0 and three empty strings are fixed arguments; the report's filters follow
            // FiredFrom.
            dtblBranchDetails = oAPC_BranchMaster.BranchMaster(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, 0, "", "", "", user.FiredFrom,
                vmodBranchMasterReport.UDSClients, vmodBranchMasterReport.FromName, vmodBranchMasterReport.ToName, vmodBranchMasterReport.FromClientCode, vmodBranchMasterReport.ToClientCode);
            // BranchMaster_ErrorMessage is read only after BranchMaster returns, since the
            // component sets it during that call.
            string pMessage = oAPC_BranchMaster.BranchMaster_ErrorMessage;
            if (Model.ExceptionFormating.HasError(pMessage))
                Model.ExceptionFormating.SendException(pMessage);

            return dtblBranchDetails;
        }

        /// <summary>
        /// getFamilyDetails
        /// </summary>
        /// <param name="vmodBranchMasterReport">vmodBranchMasterReport</param>
        /// <returns>dtblFamilyDetails</returns>
        public DataTable getFamilyDetails(modBranchMasterReport vmodBranchMasterReport)
        {
            DataTable dtblFamilyDetails = new DataTable();

            APC_FamilyMaster oAPC_FamilyMaster = new APC_FamilyMaster();
            oAPC_FamilyMaster.OraConnection = CurrentDatabase;

            dtblFamilyDetails = oAPC_FamilyMaster.FamilyMaster(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, 0, "", "", "", user.FiredFrom,
                vmodBranchMasterReport.UDSClients, vmodBranchMasterReport.FromName, vmodBranchMasterReport.ToName, vmodBranchMasterReport.FromClientCode, vmodBranchMasterReport.ToClientCode);

            // The error text is read from the component's FamilyMaster_ErrorMessage property once
            // the call has returned.
            if (Model.ExceptionFormating.HasError(oAPC_FamilyMaster.FamilyMaster_ErrorMessage))
                Model.ExceptionFormating.SendException(oAPC_FamilyMaster.FamilyMaster_ErrorMessage);

            return dtblFamilyDetails;
        }

        /// <summary>
        /// getClientDetails
        /// </summary>
        /// <param name="vmodBranchMasterReport">vmodBranchMasterReport</param>
        /// <returns>dtblClientDetails</returns>
        public DataTable getClientDetails(modBranchMasterReport vmodBranchMasterReport)
        {
            DataSet ds = null;
            string pMessage = string.Empty;

            APC_ClientMaster oAPC_ClientMaster = new APC_ClientMaster();
            oAPC_ClientMaster.OraConnection = CurrentDatabase;
            // ClientDetails returns a DataSet rather than a table and, unlike the other three
            // reads, also takes the branch code, family range and GROUPCODE.
            ds = oAPC_ClientMaster.ClientDetails(user.LoginName,
                                                Model.Helper.EncryptionUtility.Decrypt(user.Password),
                                                user.DataString,
                                                user.FirmNumber,
                                                0,
                                                "",
                                                "",
                                                "",
                                                false,
                                                user.FiredFrom,
                                                ref pMessage,
                                                vmodBranchMasterReport.BranchCode,
                                                vmodBranchMasterReport.FromFamilyCode,
                                                vmodBranchMasterReport.ToFamilyCode,
                                                vmodBranchMasterReport.GROUPCODE,
                                                vmodBranchMasterReport.UDSClients,
                                                vmodBranchMasterReport.FromName,
                                                vmodBranchMasterReport.ToName,
                                                vmodBranchMasterReport.FromClientCode,
                                                vmodBranchMasterReport.ToClientCode);
            if (Model.ExceptionFormating.HasError(pMessage))
                Model.ExceptionFormating.SendException(pMessage);
            // The table is picked by the name "ClientMaster"; a data set without that table gives
            // null from the name indexer.
            return ds.Tables["ClientMaster"];
        }


        /// <summary>
        /// getCourierDetails
        /// </summary>
        /// <param name="vmodBranchMasterReport">vmodBranchMasterReport</param>
        /// <returns>dtblCourierDetails</returns>
        public DataTable getCourierDetails(modBranchMasterReport vmodBranchMasterReport)
        {
            string pMessage = string.Empty;
            DataTable dtblCourierDetails = null;

            APC_CourierMaster oAPC_CourierMaster = new APC_CourierMaster();
            oAPC_CourierMaster.OraConnection = CurrentDatabase;
            // The courier read passes only UDSClients and the name and client-code ranges as
            // filters, with errors coming back through pMessage.
            dtblCourierDetails = oAPC_CourierMaster.CourierMaster(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, user.FiredFrom, ref pMessage, vmodBranchMasterReport.UDSClients, vmodBranchMasterReport.FromName, vmodBranchMasterReport.ToName, vmodBranchMasterReport.FromClientCode, vmodBranchMasterReport.ToClientCode);

            if (Model.ExceptionFormating.HasError(pMessage))
                Model.ExceptionFormating.SendException(pMessage);
            return dtblCourierDetails;
        }
    }
}
