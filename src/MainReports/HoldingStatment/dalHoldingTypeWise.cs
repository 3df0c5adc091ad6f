/*
 * Supplies the holding-type report and the lookup lists its filters need: client BOIDs, ISINs,
 * single-row lookups of one ISIN or one BOID, and the holding types. Each lookup builds its SQL
 * text, runs it through CurrentDatabase and returns the first table, passing any exception to
 * Helper.SendException. The detail method instead hands every filter, with the current user's
 * credentials, to a report class from ldNSDLDLL that shares the same connection. It checks that
 * class's status message and has no catch of its own.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using Oracle.ManagedDataAccess.Client;
using DataAccessLayer;
using Model;
using Model.Helper;
using Model.User;
using Model.MainReports;
using Model.MainReports.HoldingStatment;
using ldNSDLDLL.Class.Reports;
using ldNSDLDLL.Class.Utility;



namespace DataAccessLayer.MainReports.HoldingStatment
{
    public class dalHoldingTypeWise : DALBase
    {
        public dalHoldingTypeWise(modUsers user) : base(user) { }

        //CLIENT BOID
        public DataTable getClientBOID()
        {

            DataSet dsData = null;
            try
            {
                StringBuilder sbSQL = new StringBuilder();

                sbSQL.Append("SELECT t.cclientboid, t.cclientname from tblclmast t ");
                // Client rows are limited to the logged-in user's firm. The firm number is written
                // into the SQL text rather than bound as a parameter.
                sbSQL.AppendFormat("where t.nfirmnumber={0} ",user.FirmNumber);
                
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSQL));
                dsData = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // dsData is only assigned when the query ran, so this line depends on the try block
            // having completed.
            return dsData.Tables[0];
        }

        //ISIN
        public DataTable getISIN()
        {

            DataSet dsData = null;
            try
            {
                StringBuilder sbSQL = new StringBuilder();

                // Every ISIN row is returned with no firm filter, unlike the client list.
                sbSQL.Append("SELECT cisincode, cisinshortname from tblisin ");
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSQL));
                dsData = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dsData.Tables[0];
        }
        
        //particular ISIN
        public DataTable getParticularISIN(string CISINCODE)
        {

            DataSet dsData = null;
            try
            {
                StringBuilder sbSQL = new StringBuilder();

                sbSQL.Append("select t.cisincode, t.cisinshortname from tblisin t ");
                // The bind variable :CISINCODE is filled by AddInParameter on the next lines under
                // the same name without the colon. The two names have to stay in step.
                sbSQL.Append("where t.cisincode = :CISINCODE ");
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSQL));
                CurrentDatabase.AddInParameter(dbCommand, "CISINCODE", DbType.String, CISINCODE);
                dsData = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dsData.Tables[0];
        }
        
        //particular bo id
        public DataTable getParticularBOID(string CCLIENTBOID)
        {

            DataSet dsData = null;
            try
            {
                StringBuilder sbSQL = new StringBuilder();

                sbSQL.Append("select t.cclientboid, t.cclientname from tblclmast t ");
                // The BOID is bound as a parameter while the firm number is formatted into the
                // text, so a BOID belonging to another firm yields an empty table.
                sbSQL.AppendFormat("where t.cclientboid = :CCLIENTBOID AND t.nfirmnumber = {0} ", user.FirmNumber);
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSQL));
                CurrentDatabase.AddInParameter(dbCommand, "CCLIENTBOID", DbType.String, CCLIENTBOID);
                dsData = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dsData.Tables[0];
        }

        //holding type
        public DataTable getHoldingType()
        {

            DataSet dsData = null;
            try
            {
                StringBuilder sbSQL = new StringBuilder();

                // SELECT * hands callers every column tblholdingtype has, so the result's shape
                // follows the table definition.
                sbSQL.Append("SELECT * from tblholdingtype ");
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSQL));
                dsData = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dsData.Tables[0];
        }

        //holding type details
        public DataTable getHoldingTypeDetails(HoldingTypeWiseParam mHoldingTypeWiseParam)
        {
            DataTable dtbl = null;
            string strResult = string.Empty;
            APC_HoldingTypeWise obj = new APC_HoldingTypeWise();
            obj.OraConnection = CurrentDatabase;
            // The market-date flag is false only when DMARKETDATE is null or converts to an empty
            // string. Convert.ToString(null) gives an empty string, so a missing market date
            // switches the flag off. The holding and market dates are passed as they are, without
            // Convert.ToDateTime.
            dtbl = obj.HoldingTypeWise(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, mHoldingTypeWiseParam.DHOLDINGDATE, mHoldingTypeWiseParam.DMARKETDATE,string.IsNullOrEmpty(Convert.ToString( mHoldingTypeWiseParam.DMARKETDATE))?false:true, mHoldingTypeWiseParam.CBOID, mHoldingTypeWiseParam.BranchCode, mHoldingTypeWiseParam.FromFamilyCode, mHoldingTypeWiseParam.ToFamilyCode, mHoldingTypeWiseParam.CISINCODE, mHoldingTypeWiseParam.CHOLDINGTYPEARR,user.FirmNumber,user.FiredFrom, out strResult);
            // This method has no try block, so exceptions from the report call or from
            // SendException reach the caller.
            if (ExceptionFormating.HasError(strResult)) ExceptionFormating.SendException(strResult);

            return dtbl;
        }

    }
}
