/*
 * Reads, bulk-inserts and maintains debarred-entity records for the current user's firm over an
 * Oracle connection. Reading and single-record changes go through an APC_DebarredEntityMaster
 * object bound to CurrentDatabase. Each call passes the user's login, decrypted password, data
 * string and firm number, and any error text it returns goes to ExceptionFormating. The CSV import
 * instead opens its own connection and transaction and inserts the whole list with one array-bound
 * command. The user given to the constructor is read by all three methods.
 */
using Model.Masters.GeneralMaster;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Model.User;
using Model;
using ldNSDLDLL;
using Model.Helper;


namespace DataAccessLayer.Masters.GeneralMaster
{
    public class dalDebarredMaster : DALBase
    {
        /// <summary>
        /// The user is handed to DALBase, and the methods below read it back through the user
        /// member.
        /// </summary>
        public dalDebarredMaster(modUsers user) : base(user) { }

        // Show Data 
        public DataTable GetDebarredMaster()
        {
            DataTable oDataTable = null;
            string vEXCEPTION = String.Empty;
            ldNSDLDLL.Class.Masters.APC_DebarredEntityMaster oAPC = new ldNSDLDLL.Class.Masters.APC_DebarredEntityMaster();
            oAPC.OraConnection = CurrentDatabase;
            // The stored password is decrypted only for this call. Failures come back as text in
            // vEXCEPTION through the ref argument rather than as a thrown exception.
            oDataTable = oAPC.DebarredEntityMaster(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, user.FiredFrom, ref vEXCEPTION);
            // Error text is passed to SendException before the table is returned.
            if (ExceptionFormating.HasError(vEXCEPTION)) ExceptionFormating.SendException(vEXCEPTION);
            return oDataTable;
        }

        #region * Code For Import CSV

        public string ImportCsvFile(List<modDebarredMaster> vlistmodDebarredMaster)
        {
            string vErrString = string.Empty;

            // A separate connection is opened here so that the import's transaction lives only in
            // this method and is closed in the finally block.
            var oOraConnection = DBConnection.OraConnection(DBConnection.getConnectionString(user), false);
            oOraConnection.Open();
            var oTRansaction = oOraConnection.BeginTransaction();
            var oCommand = oOraConnection.CreateCommand();
            try
            {
                oCommand.Transaction = oTRansaction;
                oCommand.CommandText = " Insert Into Tbldebarredentity";
                oCommand.CommandText += " (NFIRMNUMBER ,NCODE ,CACCOUNTNAME ,CADDRESS1 ,CADDRESS2 ,CADDRESS3 ,";
                oCommand.CommandText += " CCITY ,NPINCODE ,CPANNUMBER ,CTELEPHONE1 ,CTELEPHONE2 ,DSTARTDATE ,DENDDATE ,CREMARK)";
                oCommand.CommandText += "Values ";
                // The firm number is written into the SQL text itself, so every inserted row gets
                // the same firm. The other columns are bound as parameters.
                oCommand.CommandText += string.Format(" ({0} ,:i_ncode ,:i_caccountname ,:i_caddress1 ,:i_caddress2 ,:i_caddress3 ,",user.FirmNumber);
                oCommand.CommandText += " :i_ccity ,:i_npincode ,:i_cpannumber ,:i_ctelephone1 ,:i_ctelephone2 ,:i_dstartdate ,:i_denddate ,:i_cremark)";


                // ArrayBindCount makes each parameter below an array of this length, so the single
                // ExecuteNonQuery inserts one row per list element. For example, a list of 3
                // inserts rows built from elements 0, 1 and 2 of every array.
                oCommand.ArrayBindCount = vlistmodDebarredMaster.Count;

                // Enum.Parse looks up the provider's parameter type by name at runtime. Each array
                // is projected from the same list in the same order, which keeps the columns of
                // one row aligned.
                oCommand.Parameters.Add(":i_ncode", Enum.Parse(DBConnection.OraDbType(), "Int32"), vlistmodDebarredMaster.Select(d => d.NCODE).ToArray(), ParameterDirection.Input);
                oCommand.Parameters.Add(":i_caccountname", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vlistmodDebarredMaster.Select(d => d.CACCOUNTNAME).ToArray(), ParameterDirection.Input);
                oCommand.Parameters.Add(":i_caddress1", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vlistmodDebarredMaster.Select(d => d.CADDRESS1).ToArray(), ParameterDirection.Input);
                oCommand.Parameters.Add(":i_caddress2", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vlistmodDebarredMaster.Select(d => d.CADDRESS2).ToArray(), ParameterDirection.Input);
                oCommand.Parameters.Add(":i_caddress3", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vlistmodDebarredMaster.Select(d => d.CADDRESS3).ToArray(), ParameterDirection.Input);
                oCommand.Parameters.Add(":i_ccity", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vlistmodDebarredMaster.Select(d => d.CCITY).ToArray(), ParameterDirection.Input);
                oCommand.Parameters.Add(":i_npincode", Enum.Parse(DBConnection.OraDbType(), "Int32"), vlistmodDebarredMaster.Select(d => d.NPINCODE).ToArray(), ParameterDirection.Input);
                oCommand.Parameters.Add(":i_cpannumber", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vlistmodDebarredMaster.Select(d => d.CPANNUMBER).ToArray(), ParameterDirection.Input);
                oCommand.Parameters.Add(":i_ctelephone1", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vlistmodDebarredMaster.Select(d => d.CTELEPHONE1).ToArray(), ParameterDirection.Input);
                oCommand.Parameters.Add(":i_ctelephone2", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vlistmodDebarredMaster.Select(d => d.CTELEPHONE2).ToArray(), ParameterDirection.Input);
                oCommand.Parameters.Add(":i_dstartdate", Enum.Parse(DBConnection.OraDbType(), "Date"), vlistmodDebarredMaster.Select(d => d.DSTARTDATE).ToArray(), ParameterDirection.Input);
                oCommand.Parameters.Add(":i_denddate", Enum.Parse(DBConnection.OraDbType(), "Date"), vlistmodDebarredMaster.Select(d => d.DENDDATE).ToArray(), ParameterDirection.Input);
                oCommand.Parameters.Add(":i_cremark", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vlistmodDebarredMaster.Select(d => d.CREMARK).ToArray(), ParameterDirection.Input);
                oCommand.ExecuteNonQuery();
                oCommand.Parameters.Clear();
                oCommand.CommandText = string.Empty;
                // The commit runs only after the whole batch has executed, so a failing row leaves
                // none of the list inserted.
                oTRansaction.Commit();
                // Success is reported by this string. If the catch block returns normally, the
                // method returns the empty string instead.
                vErrString = "99Record Imported Successsful";
            }
            catch (Exception exc)
            {
                // The rollback comes before the exception is reported, so no partial batch stays
                // pending on the connection.
                oTRansaction.Rollback();
                Helper.SendException(exc);
            }
            finally
            {
                // The command and the transaction are disposed and the connection is closed on
                // both the success path and the failure path.
                oCommand.Dispose();
                oTRansaction.Dispose();
                oOraConnection.Close();
                oOraConnection.Dispose();
            }
            return vErrString;
        }

        #endregion

        public string ConfigDebarredMaster(modDebarredMaster objDebaredMaster)
        {
            string vErrorMsg = string.Empty;
            ldNSDLDLL.Class.Masters.APC_DebarredEntityMaster oAPC = new ldNSDLDLL.Class.Masters.APC_DebarredEntityMaster();
            oAPC.OraConnection = CurrentDatabase;
            // CACTION picks add, edit or delete inside the external call. A null pin code is sent
            // as 0, and any message comes back in vErrorMsg, which is checked and then returned.
            vErrorMsg = oAPC.AddEditDelete(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, objDebaredMaster.CACTION,
                                        objDebaredMaster.NCODE, objDebaredMaster.CACCOUNTNAME, objDebaredMaster.CADDRESS1, objDebaredMaster.CADDRESS2, objDebaredMaster.CADDRESS3,
                                        objDebaredMaster.CCITY, objDebaredMaster.NPINCODE == null ? 0 : Convert.ToInt32(objDebaredMaster.NPINCODE), objDebaredMaster.CPANNUMBER, objDebaredMaster.CTELEPHONE1,
                                        objDebaredMaster.CTELEPHONE2, objDebaredMaster.DSTARTDATE, objDebaredMaster.DENDDATE, objDebaredMaster.CREMARK, ref vErrorMsg);
            if (ExceptionFormating.HasError(vErrorMsg)) ExceptionFormating.SendException(vErrorMsg);
            return vErrorMsg;
        }
    }
}
