/*
 * Fetches client details for the logged-in user's firm. ClientInfo hands the request to an
 * external client-information report object that uses this class's database connection, and
 * returns that object's DataSet, raising its error message if one is set. The lookup methods run
 * parameterised queries and return the first result table.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Common;

namespace DataAccessLayer
{
    public sealed class dalClientInformation : DALBase
    {
        public dalClientInformation(Model.User.modUsers oUser): base(oUser)
        {
        }

        public DataSet ClientInfo(Model.Masters.modClientInformation omodClientInformation)
        {
            DataSet ds = new DataSet();
            // Assigning CurrentDatabase to OraConnection, through the APC_Connection view of the
            // object, makes the report object query over this layer's connection.
            ldNSDLDLL.Class.Reports.APC_ClientInformation objClientInformation = new ldNSDLDLL.Class.Reports.APC_ClientInformation();
            ((ldNSDLDLL.Class.Utility.APC_Connection)objClientInformation).OraConnection = CurrentDatabase;
            // The stored password is decrypted before being passed, along with the data string,
            // firm number, financial year and each Is* section flag from the model.
            ds = objClientInformation.ClientInformation(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, omodClientInformation.ClientBOID,
                                                        omodClientInformation.IsHolding, omodClientInformation.IsTransaction, omodClientInformation.IsLedgerBalance,
                                                        omodClientInformation.IsInstruction, omodClientInformation.IsFees, omodClientInformation.IsSignature, omodClientInformation.IsDemat, omodClientInformation.IsRemat, user.FirmNumber, omodClientInformation.FinancialYear, user.FiredFrom);
            // Errors from the report object are read from ClientInformation_ErrorMessage after the
            // call, and SendException is called when HasError finds one.
            if (Model.ExceptionFormating.HasError(objClientInformation.ClientInformation_ErrorMessage))
                Model.ExceptionFormating.SendException(objClientInformation.ClientInformation_ErrorMessage);

            return ds;

        }

        #region [Helper Function]
        /// <summary>
        /// This function is used to get BOID By LD Code and PAN
        /// </summary>
        /// <param name="PANLdCode"></param>
        /// <param name="flag"></param>
        /// <returns></returns>
        public DataTable getBOIDByLDcodePAN(string PANLdCode,string flag)
        {
            DataSet ds = null;
            string strSQL = string.Empty;
            try
            {
                // PanNo matches the trimmed PAN column exactly and takes name and status from
                // Dpnsdl.Fnchkvalue. LDCode matches every client code that starts with the given
                // value, because '%' is appended to the bound text in LIKE.
                if (flag == "PanNo")
                {
                    strSQL = "Select Cclientboid, " +
                             "Trim(Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid)) As Cclientname," +
                             "Trim(Dpnsdl.Fnchkvalue('Status', Nfirmnumber, Cclientboid)) As Cclientstatus From Tblcldetails Where Trim(Citpannumber) = :PanLdCode" +
                            " and nfirmnumber=" + user.FirmNumber;
                }
                else if (flag == "LDCode")
                {
                    strSQL = "Select Cclientboid, Trim(Cclientname) As Cclientname, Trim(Dpnsdl.Fnchkvalue('Status', Nfirmnumber, Cclientboid)) As Cclientstatus From Tblclmast Where Cldclientcode Like :PanLdCode || '%' and nfirmnumber=" + user.FirmNumber;
                    // Only the LDCode branch adds the GetBranchQuery clause for branch logins. PAN
                    // lookups are not narrowed by branch.
                    if (user.IsBranchLogin)
                        strSQL += GetBranchQuery("Tblclmast");
                }
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(strSQL);
                CurrentDatabase.AddInParameter(cmd, "PanLdCode", DbType.AnsiString, PANLdCode);
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        public DataTable getClientFeesCode(string vClientBOID)
        {
            DataSet ds = null;
            string strSQL = string.Empty;
            try
            {
                // Returns every fee code assigned to the client with its from and to dates,
                // earliest from date first.
                strSQL = "select t.cfeesmaincode,t.dfromdate,t.dtodate from tblcustfee t where t.cclientboid=:ClientBOID order by t.dfromdate";
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(strSQL);
                CurrentDatabase.AddInParameter(cmd, "ClientBOID", DbType.AnsiString, vClientBOID);
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
        #endregion
        
    }
}
