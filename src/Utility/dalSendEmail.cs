/*
 * Reads and updates the data behind e-mailing transfer instructions: instruction modes, a stored
 * subject and body per firm and file type, batch numbers, and client rows from tbl904offmarket or
 * tbl925interdepository. The firm number and branch restriction come from the logged-in user held
 * by DALBase. Each query is built as SQL text and run through CurrentDatabase, and the first table
 * of the result is returned. Free text passes through SqlText and comma lists pass through
 * SqlNumberList before they are embedded. UpdateEmailStatus then uses its own Oracle connection
 * and transaction to flag the rows that were mailed.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Utility;
using System.Globalization;
using Model;
using Oracle.ManagedDataAccess.Client;
#endregion

namespace DataAccessLayer.Utility
{
    public class dalSendEmail : DALBase
    {
        #region * Constructors *
        /// <summary>
        /// Hands the user to DALBase, which exposes it as user; every query here reads
        /// user.FirmNumber from it.
        /// </summary>
        public dalSendEmail(Model.User.modUsers oUser)
            : base(oUser)
        { }
        #endregion

        /// <summary>
        /// Returns every instruction mode with a code above zero; the model argument is not read.
        /// Any exception goes to Helper.SendException.
        /// </summary>
        public DataTable getInstMode(modSendEmailInst mmod)
        {
            DataSet ds = null;
            
            StringBuilder sInstMod = new StringBuilder();

            try
            {

                sInstMod.Append(" Select * From Tblinstructionmode a where a.ninstructionmode > 0 ");
                DbCommand dBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sInstMod));
                ds= CurrentDatabase.ExecuteDataSet(dBCommand);

                
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        public DataTable getEmailSubBody(modSendEmailInst mmod)
        {
            DataSet ds = null;
            StringBuilder sEmailTxt = new StringBuilder();



            try
            {


                // The firm comes from the logged-in user, and the file type comes from the model.
                sEmailTxt.Append(string.Format(" select * from Tblemailsubjectandbody a where a.nfirmnumber = {0} and a.Nfiletype = {1} ", user.FirmNumber, mmod.NFILETYPE));

                DbCommand dBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sEmailTxt));
                ds = CurrentDatabase.ExecuteDataSet(dBCommand);

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        public DataTable getBatchNo(modSendEmailInst mmod)
        {
            DataSet ds = null;
            StringBuilder bBatchNo = new StringBuilder();



            try
            {

                bBatchNo.Append(" select distinct nbatchno ");


                // The file type chooses the source table for the FROM clause; only 904 and 925 are
                // handled.
                if (mmod.NFILETYPE == 925)
                    bBatchNo.Append(" from tbl925interdepository a ");
                if (mmod.NFILETYPE == 904)
                    bBatchNo.Append(" from tbl904offmarket a ");

                // AppendFormat is given no format provider, so the month abbreviation follows the
                // current culture when the literal is built for Oracle to compare against the date
                // column.
                bBatchNo.AppendFormat(" where a.Dexecutiondate >= '{0:ddMMMyyyy}' ", mmod.DfrDATE);
                bBatchNo.AppendFormat(" And a.Dexecutiondate <= '{0:ddMMMyyy}' ", mmod.DToDATE);
                bBatchNo.AppendFormat(" And a.Nfirmnumber = {0}   ", user.FirmNumber);
                // These filters (no POA, status E, a non-blank instruction reference, transaction
                // status 51) are the same ones getClientMailDetails applies.
                bBatchNo.Append(" And a.Cpoa = 'N'   ");
                bBatchNo.Append(" And a.Cstatusflag = 'E'   ");
                bBatchNo.Append(" And Trim(a.Cinstructionreferenceno) Is Not Null ");
                bBatchNo.Append(" And a.Ctranstatus In ('51')   ");


                DbCommand dBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(bBatchNo));
                ds = CurrentDatabase.ExecuteDataSet(dBCommand);

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        public DataTable getClientMailDetails(modSendEmailInst mmod)
        {
            DataSet ds = null;
            StringBuilder sSearch = new StringBuilder();



            try
            {

                // The serial is the prefix followed by the number left-padded with zeros to 10
                // digits, so prefix A with number 42 gives A0000000042. UpdateEmailStatus matches
                // rows on this same expression, so CSERIALNO must come back in this form.
                sSearch.AppendFormat(" Select t.Cclientboid, t.Cserialnopfx || Lpad(t.Nserialno, 10, '0') As Cserialno, t.Cisincode, t.Dexecutiondate, ");
                sSearch.AppendFormat(" d.Cemailaddress, Trim(c.Cclientname) As Cclientname, t.Nquantity, Trim(i.Ccompanyname) As Cisinshortname, ");
                // For 904, the counterparty DP id and client BO id are separate columns. For any
                // other file type, both are cut from Ctargetclientid: characters 1 to 8 become the
                // DP id and characters 9 to 16 become the client id.
                sSearch.AppendFormat(" {0} As Cotherdpid, {1} As Cotherclientboid ", (mmod.NFILETYPE == 904) ? "t.Cotherdpid" : "Substr(t.Ctargetclientid,1,8)", (mmod.NFILETYPE == 904) ? "t.Cotherclientboid" : "Substr(t.Ctargetclientid,9,8)");

                if (mmod.NFILETYPE == 904)
                    sSearch.AppendFormat(" From Tbl904offmarket t, Tblcldetails d, Tblclmast c, Tblisin i  ");
                if (mmod.NFILETYPE == 925)
                    sSearch.AppendFormat(" From tbl925interdepository t, Tblcldetails d, Tblclmast c, Tblisin i ");

                // The client detail, client master and ISIN tables are joined through these WHERE
                // conditions, matching on firm number, client BO id and ISIN code.
                sSearch.AppendFormat(" Where t.Nfirmnumber = c.Nfirmnumber   ");
                sSearch.AppendFormat(" And t.Cclientboid = c.Cclientboid   ");
                sSearch.AppendFormat(" And t.Nfirmnumber = d.Nfirmnumber   ");
                sSearch.AppendFormat(" And t.Cclientboid = d.Cclientboid   ");
                sSearch.AppendFormat(" And t.Cisincode = i.Cisincode   ");
                sSearch.AppendFormat(" And t.Nfirmnumber = {0}   ", user.FirmNumber);
                sSearch.AppendFormat(" And t.Cpoa = 'N'   ");
                // The delivered flag comes from the model, so the caller chooses whether sent or
                // unsent rows are listed. The value's quotes are escaped by SqlText.
                sSearch.AppendFormat(" And t.Cstatusflag = 'E' And t.cemaildelivered = '{0}'  ", SqlText(mmod.CEMAILDELIVERED));
                sSearch.AppendFormat(" And Trim(t.Cinstructionreferenceno) Is Not Null ");
                sSearch.AppendFormat(" And t.Ctranstatus In ('51')   ");
                // A branch login adds the restriction built by GetBranchQuery against the client
                // master alias c.
                if (user.IsBranchLogin)
                    sSearch.AppendFormat(GetBranchQuery("c"));

                // Only numeric entries survive SqlNumberList, so a mode list of "1,2,x" becomes In
                // (1,2).
                sSearch.AppendFormat(" And t.Ninstructionmode In ({0})   ", SqlNumberList(Convert.ToString(mmod.CINSTRUCTIONMODE)));

                // The batch filter is added only when batchNo has text; otherwise all batches in
                // the date range are returned.
                if (!string.IsNullOrWhiteSpace(mmod.batchNo))
                    sSearch.AppendFormat(" And t.Nbatchno In ({0})   ", SqlNumberList(mmod.batchNo));

                sSearch.AppendFormat(" And t.Dexecutiondate >= '{0:ddMMMyyyy}'   ", mmod.DfrDATE);
                sSearch.AppendFormat(" And t.Dexecutiondate <= '{0:ddMMMyyyy}'   ", mmod.DToDATE);


                // Rows come grouped by client, then by padded serial, then by execution date.
                sSearch.AppendFormat(" Order By t.Cclientboid, t.Cserialnopfx || Lpad(t.Nserialno, 10, '0'), t.Dexecutiondate   ");



                DbCommand dBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sSearch));
                ds = CurrentDatabase.ExecuteDataSet(dBCommand);


            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Runs an anonymous PL/SQL block that updates the firm's subject and body for the file
        /// type and inserts a new row when the update touched none. Both texts are quote-escaped by
        /// SqlText. The returned message starts with the code 99.
        /// </summary>
        public string UpdateEmailSubject(modSendEmailSub vmodSendEmailSub)
        {

            try
            {
                StringBuilder sEmailSub = new StringBuilder();
                DbCommand dBCommand = null;
                sEmailSub.Append("   begin ");

                sEmailSub.AppendFormat("   update Tblemailsubjectandbody set csubject ='{0}', cbody='{1}' where nfirmnumber={2} and nfiletype={3}; ", SqlText(vmodSendEmailSub.CSUBJECT), SqlText(vmodSendEmailSub.CBODY), user.FirmNumber, vmodSendEmailSub.NFILETYPE);

                sEmailSub.Append("   if sql%notfound then  ");
                sEmailSub.Append("    insert into tblemailsubjectandbody (nfirmnumber, nfiletype, csubject, cbody) ");
                sEmailSub.AppendFormat("    values ( {0},{1},'{2}','{3}'); ", user.FirmNumber, vmodSendEmailSub.NFILETYPE, SqlText(vmodSendEmailSub.CSUBJECT), SqlText(vmodSendEmailSub.CBODY));
                sEmailSub.Append("    end if;  ");

                sEmailSub.Append("   end; ");



                // The command is created from a fresh connection object and then executed through
                // CurrentDatabase.ExecuteNonQuery.
                dBCommand = CurrentDatabase.CreateConnection().CreateCommand();
                dBCommand.CommandText = Convert.ToString(sEmailSub);
                CurrentDatabase.ExecuteNonQuery(dBCommand);


            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return "99" + "Records updated successfully";
        }

        /// <summary>
        /// Sets the send date and cemaildelivered = 'Y' for each listed row of the chosen table. A
        /// row is matched on firm, padded serial, execution date and client BO id, all inside one
        /// transaction. The Oracle objects are reached through dynamic, and their parameter types
        /// are resolved by name with Enum.Parse.
        /// </summary>
        public string UpdateEmailStatus(List<modSendEmail> vmodSendEmail, int FileType)
        {
            string strReturn = string.Empty;
            dynamic myOracleConnectionQryDatabase = DBConnection.OraConnection(DBConnection.getConnectionString(user), false);
            myOracleConnectionQryDatabase.Open();
            dynamic transaction = myOracleConnectionQryDatabase.BeginTransaction();
            try
            {
                dynamic oraCmd = myOracleConnectionQryDatabase.CreateCommand();
                

                oraCmd.Transaction = transaction;
                
               
               
                // Update Details
                if (FileType == 904)
                    oraCmd.CommandText = " update tbl904offmarket t  ";
                if (FileType == 925)
                    oraCmd.CommandText = " update tbl925interdepository t  ";

                oraCmd.CommandText = oraCmd.CommandText + "" +
                                     " set demailsenddate=:i_demailsenddate,cemaildelivered='Y' ";

                string strCondition = " where t.nfirmnumber= " + user.FirmNumber;

                oraCmd.CommandText = oraCmd.CommandText + strCondition;

                oraCmd.CommandText = oraCmd.CommandText + "" +
                                     " and t.Cserialnopfx || Lpad(t.Nserialno, 10, '0') = :i_Nserialno";

                oraCmd.CommandText = oraCmd.CommandText + "" +
                                     " and t.Dexecutiondate = :i_Dexecutiondate";

                oraCmd.CommandText = oraCmd.CommandText + "" +
                                     " and t.cclientboid = :i_cclientboid";

                // Array binding runs the statement once per list element; with three items, the
                // update executes three times. All four parameter arrays are projected from the
                // same list, so they have the same length.
                oraCmd.ArrayBindCount = vmodSendEmail.Select(x => x.CCLIENTBOID).Count();

                // Parameters are added in the order their placeholders appear in the statement:
                // send date, serial, execution date, client BO id. Keep this order if positional
                // binding is in effect.
                oraCmd.Parameters.Add(":i_demailsenddate", Enum.Parse(DBConnection.OraDbType(), "Date"), vmodSendEmail.Select(x => x.DSENDDATE).ToArray(), System.Data.ParameterDirection.Input);

                oraCmd.Parameters.Add(":i_Nserialno", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vmodSendEmail.Select(d => d.CSERIALNO).ToArray(), System.Data.ParameterDirection.Input);

                oraCmd.Parameters.Add(":i_Dexecutiondate", Enum.Parse(DBConnection.OraDbType(), "Date"), vmodSendEmail.Select(d => d.DEXECUTIONDATE).ToArray(), System.Data.ParameterDirection.Input);

                oraCmd.Parameters.Add(":i_cclientboid", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vmodSendEmail.Select(d => d.CCLIENTBOID).ToArray(), System.Data.ParameterDirection.Input);
                oraCmd.ExecuteNonQuery();
                oraCmd.Parameters.Clear();
                oraCmd.CommandText = String.Empty;


                // The commit happens only after all array executions succeed. On an exception, the
                // rollback leaves every row unflagged and strReturn stays empty.
                transaction.Commit();
                strReturn = "99Status Updated Successfully";
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                Helper.SendException(ex);
            }
            finally
            {
                // The finally block disposes the transaction and closes and disposes the
                // connection, whether the update succeeded or not.
                transaction.Dispose();
                myOracleConnectionQryDatabase.Close();
                myOracleConnectionQryDatabase.Dispose();
            }

            return strReturn;
        }
        #region * User Defined Functions *

        /// <summary>
        /// Returns the value as text with each single quote doubled, so it can sit inside a '...'
        /// literal; O'Neil becomes O''Neil. A null text gives an empty string.
        /// </summary>
        private static string SqlText(object value)
        {
            string text = Convert.ToString(value);
            return text == null ? string.Empty : text.Replace("'", "''");
        }

        /// <summary>
        /// Splits on commas, trims spaces and surrounding single quotes, and keeps only the parts
        /// that parse as decimals under the invariant culture. Each kept number is written back in
        /// invariant form, so "'12', 7 ,abc" gives "12,7". Empty or whitespace input returns an
        /// empty string.
        /// </summary>
        private static string SqlNumberList(string values)
        {
            if (string.IsNullOrWhiteSpace(values))
                return string.Empty;

            List<string> numbers = new List<string>();
            foreach (string part in values.Split(','))
            {
                decimal number;
                if (decimal.TryParse(part.Trim().Trim('\''), NumberStyles.Number, CultureInfo.InvariantCulture, out number))
                    numbers.Add(number.ToString(CultureInfo.InvariantCulture));
            }
            return string.Join(",", numbers);
        }
        #endregion

    }
}
