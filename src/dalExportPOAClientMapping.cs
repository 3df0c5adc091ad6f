/*
 * Serves POA-to-client mapping exports and the scanned signature images that go with them. The
 * listing and export methods each build an APC_ExportClientPOA, give it the base class's
 * CurrentDatabase connection, and pass the logged-in user's login, decrypted password, data
 * string, firm number and FiredFrom. Errors come back in a ref XML string that is checked with
 * ExceptionFormating.HasError and forwarded with SendException. The two signature methods skip the
 * component and query the dpnsdl signature tables directly, each binding one id and returning at
 * most one image row.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using Oracle.ManagedDataAccess.Client;
using Model;
using System.ServiceModel;
using Model.User;
using Model.Files;

using ldNSDLDLL.Class;
using ldNSDLDLL.Class.Exports;
using ldNSDLDLL.Class.Utility;

namespace DataAccessLayer
{
    public sealed class dalExportPOAClientMapping : DALBase
    {
        public dalExportPOAClientMapping(modUsers user )
            : base(user)
        {
            
        }
       
        /// <summary>
        /// The exportPOA argument is not read; the listing depends only on the user's details.
        /// </summary>
        public DataTable getExportPOAClientMappingDetails(modExportPOAClientMapping exportPOA )
        {
            DataTable moResultsListExportPOAClientMapping = null;
            string strErrorXml = string.Empty;

            APC_ExportClientPOA objExportPOA = new APC_ExportClientPOA();
            // The connection has to be assigned before the component is asked for data.
            objExportPOA.OraConnection = this.CurrentDatabase;

            // No category is passed here, unlike the BO export, so the result covers all POA
            // mappings the component returns for the firm.
            moResultsListExportPOAClientMapping = objExportPOA.GetClientPOAToExport(
                                                            user.LoginName,
                                                            Model.Helper.EncryptionUtility.Decrypt(user.Password),
                                                            user.DataString,
                                                            user.FirmNumber,
                                                            user.FiredFrom,
                                                            ref strErrorXml
                                                     );

            if (ExceptionFormating.HasError(strErrorXml))
                ExceptionFormating.SendException(strErrorXml);

            return moResultsListExportPOAClientMapping;
        }


        public DataTable getPOASignature(string oPOAID)
        {
            DataSet moResultsPOASignature = null;
            StringBuilder str = new StringBuilder();
            try
            {

                // The inner select filters by POA id and the outer rownum=1 keeps one row, so
                // several stored signatures still give a single image; with no ORDER BY, which one
                // Oracle returns is not defined.
                str.Append("select * from ( select poa.pscannedimage from dpnsdl.TBLPOASIGNATURE poa where poa.cpoaid = :poaid) where rownum=1 ");

                DbCommand DbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(str));
                // The name "poaid" matches :poaid in the text, which is how the value is bound.
                CurrentDatabase.AddInParameter(DbCmd, "poaid", DbType.String, oPOAID);
                moResultsPOASignature = CurrentDatabase.ExecuteDataSet(DbCmd);

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // The image column is in the first table of the DataSet, with zero or one row.
            return moResultsPOASignature.Tables[0];
        }

        public DataTable getBOSignature(string oBOID)
        {
            DataSet moResultsBOSignature = null;
            StringBuilder str = new StringBuilder();
            try
            {

                // Same one-row pattern as getPOASignature, but keyed on the client BO id in the
                // customer signature table.
                str.Append("select * from (select bo.pscannedimage from dpnsdl.TBLCUSTOMERSIGNATURE bo where bo.cclientboid = :boid) where rownum=1");

                DbCommand DbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(str));
                CurrentDatabase.AddInParameter(DbCmd, "boid", DbType.String, oBOID);
                moResultsBOSignature = CurrentDatabase.ExecuteDataSet(DbCmd);

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return moResultsBOSignature.Tables[0];
        }

        public string getExportPOAClientMappingList(modExportPOAClientMapping exportPOA )
        {

            string strErrorXml = string.Empty;

            APC_ExportClientPOA objExportPOA = new APC_ExportClientPOA();
            objExportPOA.OraConnection = this.CurrentDatabase;

            // This export takes only DPID and FileName from the model; no output paths or database
            // server credentials are passed, unlike the BO export.
            string strSuccessOrFailureFlag = objExportPOA.ExportClientMaster(
                                                       user.LoginName,
                                                       Model.Helper.EncryptionUtility.Decrypt(user.Password),
                                                       user.DataString,                                                      
                                                       exportPOA.DPID,
                                                       exportPOA.FileName,
                                                       user.FirmNumber,
                                                       user.FiredFrom,
                                                       ref strErrorXml
                                                      );
            if (ExceptionFormating.HasError(strErrorXml))
                ExceptionFormating.SendException(strErrorXml);

            // The trimmed message is returned without its first three characters, so "abcde" gives
            // "de"; under three characters Substring throws ArgumentOutOfRangeException.
            return strErrorXml.Trim().Substring(3);
        }

    }
}
