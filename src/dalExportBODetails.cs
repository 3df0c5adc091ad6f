/*
 * Gives the caller BO client data for the current user's firm, both as tables to look at and as an
 * export run. The two export methods build an APC_ExportClientMaster, point it at the connection
 * DALBase provides as CurrentDatabase, and pass the user's login, decrypted password, data string,
 * firm number and FiredFrom along with the request model. Failures come back in a ref XML string,
 * which is checked with ExceptionFormating.HasError and forwarded with SendException.
 * getBoClientDetail instead runs its own parameterised query against vwclient.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;

using Oracle.ManagedDataAccess.Client;

using Model;
using System.ServiceModel;
using Model.Files;
using Model.User;

using ldNSDLDLL.Class;
using ldNSDLDLL.Class.Exports;
using ldNSDLDLL.Class.Utility;

namespace DataAccessLayer
{
    public sealed class dalExportBODetails : DALBase
    {
        /// <summary>
        /// The user passed here is kept by DALBase and read as user by every method below.
        /// </summary>
        public dalExportBODetails(modUsers oUser)
            : base(oUser)
        {
            
        }

        /// <summary>
        /// Only BOCategory is read from the model here; everything else comes from the logged-in
        /// user.
        /// </summary>
        public DataTable getExportBODetails(modExportBODetails omodExportBODetails)
        {
            DataTable moResultsListExportBODetails = null;
            string strErrorXml = string.Empty;


            APC_ExportClientMaster objExportMaster = new APC_ExportClientMaster();
            // The connection must be set before the export call, since the component runs its work
            // on it.
            objExportMaster.OraConnection = this.CurrentDatabase;

            // The stored password is decrypted just for this call and is not kept on this object.
            moResultsListExportBODetails = objExportMaster.GetClientMasterToExport(
                                                            user.LoginName,
                                                            Model.Helper.EncryptionUtility.Decrypt(user.Password),
                                                            user.DataString,
                                                            omodExportBODetails.BOCategory,
                                                            user.FirmNumber,
                                                            user.FiredFrom,
                                                            ref strErrorXml
                                                     );

            // Errors are only forwarded when HasError finds one in the returned XML; otherwise the
            // table is returned as is.
            if (ExceptionFormating.HasError(strErrorXml))
                ExceptionFormating.SendException(strErrorXml);

            return moResultsListExportBODetails;
        }

        public DataTable getBoClientDetail(string oBID)
        {
            DataSet moResultsClientDetail = null;
            StringBuilder str = new StringBuilder();
            try
            {

                // The firm number is formatted straight into the text while the BO id goes in as
                // the bound :boid parameter.
                str.Append(string.Format("select * from vwclient where vwclient.Nfirmnumber={0} and vwclient.Cclientboid = :boid", user.FirmNumber));

                DbCommand DbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(str));
                CurrentDatabase.AddInParameter(DbCmd, "boid", DbType.String, oBID);
                moResultsClientDetail = CurrentDatabase.ExecuteDataSet(DbCmd);                

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // The query's rows are in the first table of the returned DataSet.
            return moResultsClientDetail.Tables[0];
        }

        public string ExportBODetailList(modExportBODetails omodExportBODetails )
        {

            string strErrorXml = string.Empty;

            APC_ExportClientMaster objExportMaster = new APC_ExportClientMaster();
            objExportMaster.OraConnection = this.CurrentDatabase;                      

            // Unlike the listing call, this one also passes DPID, FileName, both output paths and
            // the decrypted database server credentials from the model and user.
            string strSuccessOrFailureFlag = objExportMaster.ExportClientMaster(
                                                       user.LoginName,
                                                       Model.Helper.EncryptionUtility.Decrypt (user.Password),
                                                       user.DataString,
                                                       omodExportBODetails.BOCategory,
                                                       omodExportBODetails.DPID,
                                                       omodExportBODetails.FileName,
                                                       user.FirmNumber,
                                                       user.FiredFrom,
                                                       omodExportBODetails.ServerOutputPath,
                                                       omodExportBODetails.LocalOutputPath,
                                                       user.DBServerUserName,
                                                       Model.Helper.EncryptionUtility.Decrypt(user.DBServerPassword),
                                                       ref strErrorXml
                                                      );
            if (ExceptionFormating.HasError(strErrorXml))
                ExceptionFormating.SendException(strErrorXml);

            // The trimmed message minus its first two characters is returned, so "abcd" gives
            // "cd"; a trimmed string shorter than two characters makes Substring throw
            // ArgumentOutOfRangeException.
            return strErrorXml.Trim().Substring(2);
        }


    }
}
