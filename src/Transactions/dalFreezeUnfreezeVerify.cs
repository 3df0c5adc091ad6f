/*
 * Lists freeze/unfreeze records waiting for a status change, then moves the chosen ones to the
 * other status in one batch. getFreezeUnfreezeVerifyDetails reads rows of
 * tbl936937accountfreezeunfreeze for the user's firm and the given file type. It keeps rows
 * executed on or after a date and joins each to its level and reason lookups. With ISVERIFY true
 * it returns rows whose status is 'A', otherwise rows whose status is 'V'.
 * SaveFreezeUnFreezeVerifyUnverifyDetails takes rows picked from that result by their rowid and
 * updates them in one array-bound statement inside a transaction: 'A' becomes 'V' with the login
 * name as checker, and 'V' becomes 'A' with the checker blanked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using Oracle.ManagedDataAccess.Client;
using Model.Transactions;


namespace DataAccessLayer.Transactions
{
    public class dalFreezeUnfreezeVerify : DALBase
    {

        #region Constructor
         
        /// <summary>
        /// The user given to the base supplies the firm number, login name and connection details
        /// that both methods below read through user and CurrentDatabase.
        /// </summary>
        public dalFreezeUnfreezeVerify(Model.User.modUsers User)
            : base(User)
        {

        }
        #endregion
         
        /// <summary>
        /// Builds one SQL string from the parameter object and the user's firm, runs it on
        /// CurrentDatabase and returns the first result table, one row per matching record with
        /// display names resolved.
        /// </summary>
        public DataTable getFreezeUnfreezeVerifyDetails(Model.Transactions.modFreezeUnfreezeParam vmodFreezeUnfreezeParam)
        {
            DataSet Ds = new DataSet();
            StringBuilder SBQuery= new StringBuilder();

            try
            {
                // Client and company names come from Dpnsdl.Fnchkvalue lookups, not from joins.
                // Two reason texts are returned: the record's own description as freezedesc, and
                // the lookup table's description under its own name.
                SBQuery.Append(" select t.cclientboid,                                                                                                               ");
                SBQuery.Append(" Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, t.cclientboid) AS Cclientname,                                                             ");
                SBQuery.Append(" t.cisincode,                                                                                                                        ");
                SBQuery.Append(" Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, t.cisincode) AS Ccompanyname,                                                                ");
                SBQuery.Append(" t.ddateofissue,                                                                                                                     ");
                SBQuery.Append(" t.dexecutiondate,                                                                                                                   ");
                SBQuery.Append(" t.nquantity,                                                                                                                        ");
                SBQuery.Append(" t.creasondescription as freezedesc,                                                                                                 ");
                SBQuery.Append(" r.creasondescription,                                                                                                               ");
                SBQuery.Append(" l.cleveldescription,                                                                                                                ");
                SBQuery.Append(" t.ntransaction,                                                                                                                     ");
                SBQuery.Append(" t.cremarks,                                                                                                                         ");
                SBQuery.Append(" t.cfreezereferenceno,                                                                                                               ");
                // The rowid is selected so that the save method can address exactly these rows
                // when it updates their status.
                SBQuery.Append(" t.cmaker,t.cchecker,t.rowid         ");
                // Tables are listed with commas, and the two equality conditions further down act
                // as inner joins. A record whose level or reason code has no lookup row is
                // therefore left out of the result.
                SBQuery.Append(" from tbl936937accountfreezeunfreeze t,                                                                                              ");
                SBQuery.Append(" tblfreezeunfreezelevellookup   l,                                                                                                   ");
                SBQuery.Append(" tblfreezeunfreezereasonlookup  r                                                                                                    ");
                // Each formatted fragment starts with a space so it does not run into the previous
                // token, because these fragments carry no trailing padding.
                SBQuery.AppendFormat(" where t.nfirmnumber = {0}", user.FirmNumber);
                SBQuery.Append(" and t.nfreezeunfreezelevel = l.nfreezeunfreezelevel                                                                                 ");
                SBQuery.Append(" and t.nreasoncode = r.nreasoncode                                                                                                   ");
                SBQuery.AppendFormat(" and t.nfiletype = {0}", vmodFreezeUnfreezeParam.NFILETYPE);
                // The date is written as two-digit day, abbreviated month name and four-digit year
                // with no separators. The month name comes from the current culture because
                // ToString is given no culture.
                SBQuery.AppendFormat("  and t.dexecutiondate >= '{0}'", Convert.ToDateTime(vmodFreezeUnfreezeParam.DEXECUTEDATE).ToString("ddMMMyyyy"));
                // ISVERIFY true lists 'A' rows, which a verify moves to 'V'. False lists 'V' rows,
                // which an unverify moves back to 'A'.
                SBQuery.AppendFormat(" and t.cstatusflag='{0}'", vmodFreezeUnfreezeParam.ISVERIFY ? "A" : "V");
                 

                DbCommand oSqlStringCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(SBQuery));
                Ds = CurrentDatabase.ExecuteDataSet(oSqlStringCommand);

            }
            catch (Exception ex)
            {
               Helper.SendException(ex);
            }

            return Ds.Tables[0];
        }

        /// <summary>
        /// Applies a verify or unverify to every row in vList with a single array-bound UPDATE,
        /// matched by rowid. Returns the success text, or an empty string if anything failed and
        /// the work was rolled back.
        /// </summary>
        public string SaveFreezeUnFreezeVerifyUnverifyDetails(List<modFreezeUnFreeze> vList, Model.Transactions.modFreezeUnfreezeParam vmodFreezeUnfreezeParam)
        {
            string xMessage = string.Empty;

            // This opens its own OracleConnection from the user's connection string instead of
            // using CurrentDatabase; the transaction and array binding below run on this
            // connection.
            using (OracleConnection oracleSqlConnObject = DBConnection.OraConnection(DBConnection.getConnectionString(user), false))
            {
                oracleSqlConnObject.Open();
                OracleCommand oracleCommand = oracleSqlConnObject.CreateCommand();
                dynamic transaction;
                // The transaction is held as dynamic, so Commit and Rollback are resolved at run
                // time.
                transaction = oracleSqlConnObject.BeginTransaction();

                oracleCommand.Transaction = transaction;
                try
                {
                    oracleCommand.CommandText = "update tbl936937accountfreezeunfreeze t ";
                    // Only the verify form has a :i_Checker placeholder. The unverify form writes
                    // a single space into cchecker.
                    if (vmodFreezeUnfreezeParam.ISVERIFY)
                        oracleCommand.CommandText += "  set t.cchecker = :i_Checker , t.cstatusflag = 'V'";
                    else
                        oracleCommand.CommandText += "  set t.cchecker = ' ' , t.cstatusflag = 'A'";
                    
                    // Besides the rowid, the firm number and file type are also matched, so a
                    // rowid belonging to another firm or file type is not updated.
                    oracleCommand.CommandText += "  where t.nfirmnumber = " + user.FirmNumber;
                    oracleCommand.CommandText += " and t.rowid = :i_Rowid";
                    oracleCommand.CommandText += string.Format("  and t.nfiletype={0}", vmodFreezeUnfreezeParam.NFILETYPE);
                    oracleCommand.CommandType = CommandType.Text;
                    // Binding by name is needed because :i_Checker appears in the text before
                    // :i_Rowid but is added as a parameter after it.
                    oracleCommand.BindByName = true;
                    // With ArrayBindCount set, the statement runs once per list element, and each
                    // parameter supplies an array with one value per run. For example, three rows
                    // give three rowids and three copies of the login name.
                    oracleCommand.ArrayBindCount = vList.Count;
                    // The Varchar2 type value is obtained by parsing the name against the enum
                    // type returned by DBConnection.OraDbType().
                    oracleCommand.Parameters.Add(":i_Rowid", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vList.Select(x => x.CROWID).ToArray(), ParameterDirection.Input);
                    if (vmodFreezeUnfreezeParam.ISVERIFY)
                        oracleCommand.Parameters.Add(":i_Checker", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vList.Select(x => user.LoginName).ToArray(), ParameterDirection.Input);
                   
                    // The number of rows changed is captured but not used, so no comparison with
                    // vList.Count is made.
                    var iAffectedRows = oracleCommand.ExecuteNonQuery();
                    oracleCommand.Parameters.Clear();

                   
                    // The message is set only after the commit succeeds, so any failure before
                    // this point leaves xMessage empty.
                    transaction.Commit();
                    xMessage = "Records saved successfully.";

                }
                catch (Exception ex)
                {
                    // Rolling back undoes the whole batch, so either all listed rows change status
                    // or none do.
                    transaction.Rollback();
                    Helper.SendException(ex);
                }

                return xMessage;

            }

            
        }

    }
}
