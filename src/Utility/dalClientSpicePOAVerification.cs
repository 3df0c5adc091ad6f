/*
 * Fetches a client POA verification table through an external link object and writes corrected POA
 * codes back for rows flagged as unmatched. The read method fills the link with connection and
 * login details from its parameter and from the current user, then asks it for the table. The
 * write method keeps only usable unmatched rows and sends them as one array-bound UPDATE inside a
 * single transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Model;
using Model.Utility;

namespace DataAccessLayer.Utility
{
    public class dalClientSpicePOAVerification : DALBase
    {
        /// <summary>
        /// The user given here supplies the firm number, login and connection details used by both
        /// methods.
        /// </summary>
        public dalClientSpicePOAVerification(Model.User.modUsers user) : base(user) { }
        public DataTable getClientSpicePOAVerification(ClientSpicePOAVerificationParam vClientSpicePOAVerificationParam)
        {
            DataTable dtDataTable = null;
            string vMessage = string.Empty;
            ldNSDLDLL.Class.Utility.APC_LDLink vAPC_LDLink = new ldNSDLDLL.Class.Utility.APC_LDLink();
            vAPC_LDLink.LDConnectString = vClientSpicePOAVerificationParam.cLDConnectString;
            vAPC_LDLink.LDFirmNumber = vClientSpicePOAVerificationParam.CLDFIRMNUMBER;
            vAPC_LDLink.SELVOTECFirmNumber = this.user.FirmNumber;
            vAPC_LDLink.OraConnection = this.CurrentDatabase;
            vAPC_LDLink.SELVOTECDataString = this.user.DataString;
            vAPC_LDLink.FiredFrom = this.user.FiredFrom;
            vAPC_LDLink.SELVOTECUserName = this.user.LoginName;
            // The stored password is decrypted before it is handed to the link object.
            vAPC_LDLink.SELVOTECPassword = Model.Helper.EncryptionUtility.Decrypt(this.user.Password);

            dtDataTable = vAPC_LDLink.ClientSpicePOAVerify(ref vMessage);
            // The link reports failure through the message string rather than the return value, so
            // the message is checked after the call.
            if (ExceptionFormating.HasError(vMessage)) ExceptionFormating.SendException(vMessage);
            return dtDataTable;
        }
        public string setClientAccountVerification(List<modClientSpicePOAVerification> lstClientSpicePOAVerification)
        {
            int pExecuteNonQuery = 0;
            // Oracle objects are typed as dynamic, so provider members such as ArrayBindCount are
            // resolved at run time.
            dynamic OraConnection = DBConnection.OraConnection(DBConnection.getConnectionString(user), false);
            dynamic OraCommand = null;
            dynamic OraTransaction = null;
            try
            {
                OraConnection.Open();
                OraCommand = OraConnection.CreateCommand();
                OraTransaction = OraConnection.BeginTransaction();
                OraCommand.Transaction = OraTransaction;
                OraCommand.CommandText = "Update Cldp@Dpldlink c Set c.Nspicepoa = :i_DPSpicepoa ";
                OraCommand.CommandText += "Where c.Firmnumber = :i_CLDFirmNumber ";
                OraCommand.CommandText += "And c.Dpid = :i_DPID ";
                OraCommand.CommandText += "And c.Oowncode = :i_CLDSpicePOA ";
                OraCommand.CommandText += "And c.Dpcode = :i_CBOID And c.Cfirmbenificiary = 'N' ";
                // Only rows marked "U" with all four key values present are kept; Convert.ToString
                // turns a null into an empty string, so null values are dropped too.
                var lstUnmatched = lstClientSpicePOAVerification.Where(x => x.CMATCHUnMATCH == "U" && !String.IsNullOrWhiteSpace(Convert.ToString(x.NDPSPICEPOA)) && !String.IsNullOrWhiteSpace(Convert.ToString(x.CLDFIRMNUMBER)) && !String.IsNullOrWhiteSpace(Convert.ToString(x.NLDSPICEPOA)) && !String.IsNullOrWhiteSpace(Convert.ToString(x.CBOID))).ToList();
                // With array binding the statement runs once per array index; for 3 unmatched rows
                // every parameter array below must hold exactly 3 entries.
                OraCommand.ArrayBindCount = lstUnmatched.Count;
                // The provider's Varchar2 type value is found by name at run time from the enum
                // type DBConnection supplies.
                OraCommand.Parameters.Add(":i_DPSpicepoa", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), lstUnmatched.Select(d => d.NDPSPICEPOA).ToArray(), ParameterDirection.Input);
                OraCommand.Parameters.Add(":i_CLDFirmNumber", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), lstUnmatched.Select(d => d.CLDFIRMNUMBER).ToArray(), ParameterDirection.Input);
                // The DP ID is the same for every row, so the current company's value is repeated
                // once per row to keep the array lengths equal.
                OraCommand.Parameters.Add(":i_DPID", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), Enumerable.Repeat(Convert.ToString(CYLEDOR.Company._Current.CDPID), lstUnmatched.Count).ToArray(), ParameterDirection.Input);
                OraCommand.Parameters.Add(":i_CLDSpicePOA", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), lstUnmatched.Select(d => d.NLDSPICEPOA).ToArray(), ParameterDirection.Input);
                OraCommand.Parameters.Add(":i_CBOID", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), lstUnmatched.Select(d => d.CBOID).ToArray(), ParameterDirection.Input);
                if (!String.IsNullOrWhiteSpace(Convert.ToString(OraCommand.CommandText)))
                {
                    pExecuteNonQuery = OraCommand.ExecuteNonQuery();
                    // The commit comes only after all rows are updated, so the batch is applied as
                    // a whole.
                    OraTransaction.Commit();
                    (OraCommand.Parameters).Clear();
                }
            }
            catch
            {
                // Any failure rolls back every row updated so far, and the exception is rethrown
                // unchanged.
                if (OraTransaction != null) OraTransaction.Rollback();
                throw;
            }
            finally
            {
                if (OraCommand != null) OraCommand.Dispose();
                if (OraTransaction != null) OraTransaction.Dispose();
                OraConnection.Close();
                OraConnection.Dispose();
            }

            // The same text is returned however many rows matched, including none.
            return "Updated Successfully";
        }
    }
}
