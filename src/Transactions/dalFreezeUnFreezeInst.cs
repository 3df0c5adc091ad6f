/*
 * Maintains account freeze and unfreeze instructions in tbl936937accountfreezeunfreeze for the
 * current user's firm. Two lookups supply reason codes and freeze levels, and three readers return
 * instruction rows by reference number or by client. SaveFreezeDetails inserts, updates or deletes
 * a row, writing numbers and dates into the SQL text and binding text values as named parameters.
 * Freeze rows use file type 936 and are matched by client, while unfreeze rows use 937 and are
 * matched by the CBPINSTID stored in cfreezereferenceno. getFreezeUnFreezeDetailsforEdit returns
 * the rowid and transaction number that updates and deletes match on.
 */
using Model.Transactions;
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using Model.User;
using System.Data.Common;
using System.Text;

namespace DataAccessLayer.Transactions
{
    public class dalFreezeUnFreezeInst : DALBase
    {
         public dalFreezeUnFreezeInst(modUsers User):base(User)
        {
        }
        /// <summary>
        /// Returns every reason code and description; with no ORDER BY, row order is left to the
        /// database.
        /// </summary>
        public DataTable getFreezeUnFreezeReason()
        {
            DataSet ds = null;
            StringBuilder sbsql = new StringBuilder();
            try
            {
                sbsql.Append("select nreasoncode,creasondescription from Tblfreezeunfreezereasonlookup");
                DbCommand vdBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbsql));
                ds = CurrentDatabase.ExecuteDataSet(vdBCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns every freeze level and its description, likewise unordered.
        /// </summary>
        public DataTable getFreezeUnFreezeLevel()
        {
            DataSet ds = null;
            StringBuilder sbsql = new StringBuilder();
            try
            {
                sbsql.Append("select nfreezeunfreezelevel,cleveldescription from Tblfreezeunfreezelevellookup");
                DbCommand vdBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbsql));
                ds = CurrentDatabase.ExecuteDataSet(vdBCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// CACTION 'I', 'U' or 'D' picks insert, update or delete, and any other value leaves the
        /// SQL text empty with no parameters. ISFREEZE chooses file type 936 or 937 and whether a
        /// row is matched by client or by cfreezereferenceno.
        /// </summary>
        public string SaveFreezeDetails(modFreezeUnFreeze vmodFreezeUnFreeze)
        {
            string Result = string.Empty;
            string statusfortran = string.Empty;
            StringBuilder sbsql = new StringBuilder();
            List<KeyValuePair<string, object>> lstParams = new List<KeyValuePair<string, object>>();
            try
            {
                if (vmodFreezeUnFreeze.CACTION == "I")
                {
                    sbsql.Append("insert into tbl936937accountfreezeunfreeze(nfirmnumber,ntransaction,nsubtransaction,cclientboid,ddateofissue,dexecutiondate,cisincode,");
                    sbsql.Append("nquantity,nfreezeunfreezelevel,nreasoncode,creasondescription,cfreezereferenceno,cremarks,nentrymethod,cstatusflag,cmaker,cchecker,creverify,nfiletype)");
                    // New rows take ntransaction from the sequence dpnsdl.sq_insttran and get
                    // subtransaction 1, today's date as issue date, entry method 1, status 'A', an
                    // empty checker and reverify 'N'. The execution date is written as a ddMMMyyyy
                    // literal.
                    sbsql.AppendFormat(" values({0},dpnsdl.sq_insttran.nextval,1,:cclientboid,Trunc(Sysdate),'{1}',:cisincode,{2},{3},{4},:creasondescription,:cfreezereferenceno,:cremarks,1,'A',:cmaker,'','N',{5})"
                        , user.FirmNumber, Convert.ToDateTime(vmodFreezeUnFreeze.DEXECUTIONDATE).ToString("ddMMMyyyy"),
                         vmodFreezeUnFreeze.NQUANTITY, vmodFreezeUnFreeze.NFREEZEUNFREEZELEVEL, vmodFreezeUnFreeze.NREASONCODE,
                          vmodFreezeUnFreeze.ISFREEZE ? 936 : 937);
                    lstParams.Add(new KeyValuePair<string, object>("cclientboid", vmodFreezeUnFreeze.CCLIENTBOID));
                    // A blank ISIN is stored as a single space, here and in the update.
                    lstParams.Add(new KeyValuePair<string, object>("cisincode", string.IsNullOrWhiteSpace(vmodFreezeUnFreeze.CISINCODE) ? " " : vmodFreezeUnFreeze.CISINCODE));
                    lstParams.Add(new KeyValuePair<string, object>("creasondescription", vmodFreezeUnFreeze.CFREEZEDESC));
                    // Freeze rows get an empty reference, while unfreeze rows store CBPINSTID,
                    // which later updates, deletes and lookups match on.
                    lstParams.Add(new KeyValuePair<string, object>("cfreezereferenceno", vmodFreezeUnFreeze.ISFREEZE ? string.Empty : vmodFreezeUnFreeze.CBPINSTID));
                    lstParams.Add(new KeyValuePair<string, object>("cremarks", vmodFreezeUnFreeze.CFREEZEREMARK));
                    lstParams.Add(new KeyValuePair<string, object>("cmaker", user.LoginName));

                    statusfortran = "saved";
                }
                else if (vmodFreezeUnFreeze.CACTION == "U")
                {
                    sbsql.Append("  update tbl936937accountfreezeunfreeze t set ");

                    // Only freeze rows change level, ISIN, quantity and reason code; an unfreeze
                    // update touches only execution date, description and remarks.
                    if (vmodFreezeUnFreeze.ISFREEZE)
                    {
                        sbsql.AppendFormat("  t.nfreezeunfreezelevel={0}, ", vmodFreezeUnFreeze.NFREEZEUNFREEZELEVEL);
                        sbsql.Append("  t.cisincode=:cisincode, ");
                        lstParams.Add(new KeyValuePair<string, object>("cisincode", string.IsNullOrWhiteSpace(vmodFreezeUnFreeze.CISINCODE) ? " " : vmodFreezeUnFreeze.CISINCODE));
                        sbsql.AppendFormat("  t.nquantity={0}, ", vmodFreezeUnFreeze.NQUANTITY);
                        sbsql.AppendFormat("  t.nreasoncode={0}, ", vmodFreezeUnFreeze.NREASONCODE);
                    }
                    sbsql.AppendFormat("  t.dexecutiondate='{0}', ", Convert.ToDateTime(vmodFreezeUnFreeze.DEXECUTIONDATE).ToString("ddMMMyyyy"));
                    sbsql.Append("  t.creasondescription=:creasondescription, ");
                    lstParams.Add(new KeyValuePair<string, object>("creasondescription", vmodFreezeUnFreeze.CFREEZEDESC));
                    sbsql.Append("  t.cremarks=:cremarks ");
                    lstParams.Add(new KeyValuePair<string, object>("cremarks", vmodFreezeUnFreeze.CFREEZEREMARK));
                    sbsql.AppendFormat("  where t.ntransaction={0} ", vmodFreezeUnFreeze.NTRANSACTION);
                    // The row must match rowid, transaction, firm and file type together, so a
                    // rowid from another firm or type updates nothing.
                    sbsql.Append("  and t.rowid=:crowid ");
                    lstParams.Add(new KeyValuePair<string, object>("crowid", vmodFreezeUnFreeze.CROWID));
                    sbsql.AppendFormat("  and t.nfirmnumber={0} ", user.FirmNumber);
                    sbsql.AppendFormat(" and t.nfiletype={0} ", vmodFreezeUnFreeze.ISFREEZE ? 936 : 937);
                    // The last condition ties the row to its client for a freeze or to its
                    // reference number for an unfreeze, the same keys
                    // getFreezeUnFreezeDetailsforEdit filters on.
                    if (vmodFreezeUnFreeze.ISFREEZE)
                    {
                        sbsql.Append("  and t.cclientboid=:cclientboid ");
                        lstParams.Add(new KeyValuePair<string, object>("cclientboid", vmodFreezeUnFreeze.CCLIENTBOID));
                    }
                    else
                    {
                        sbsql.Append("  and t.cfreezereferenceno=:cfreezereferenceno ");
                        lstParams.Add(new KeyValuePair<string, object>("cfreezereferenceno", vmodFreezeUnFreeze.CBPINSTID));
                    }

                    statusfortran = "updated";

                }
                else if (vmodFreezeUnFreeze.CACTION == "D")
                {
                    // Deletes using the same matching conditions as the update.
                    sbsql.Append("  delete from tbl936937accountfreezeunfreeze t ");
                    sbsql.AppendFormat("  where t.ntransaction={0} ", vmodFreezeUnFreeze.NTRANSACTION);
                    sbsql.Append("  and t.rowid=:crowid ");
                    lstParams.Add(new KeyValuePair<string, object>("crowid", vmodFreezeUnFreeze.CROWID));
                    sbsql.AppendFormat("  and t.nfirmnumber={0} ", user.FirmNumber);
                    sbsql.AppendFormat(" and t.nfiletype={0} ", vmodFreezeUnFreeze.ISFREEZE ? 936 : 937);
                    if (vmodFreezeUnFreeze.ISFREEZE)
                    {
                        sbsql.Append("  and t.cclientboid=:cclientboid ");
                        lstParams.Add(new KeyValuePair<string, object>("cclientboid", vmodFreezeUnFreeze.CCLIENTBOID));
                    }
                    else
                    {
                        sbsql.Append("  and t.cfreezereferenceno=:cfreezereferenceno ");
                        lstParams.Add(new KeyValuePair<string, object>("cfreezereferenceno", vmodFreezeUnFreeze.CBPINSTID));
                    }
                    statusfortran = "deleted";
                }
                DbCommand vdBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbsql));
                // Every parameter, rowid included, is bound as AnsiString; each branch adds them
                // in the order their placeholders appear in the SQL text.
                foreach (KeyValuePair<string, object> param in lstParams)
                    CurrentDatabase.AddInParameter(vdBCommand, param.Key, DbType.AnsiString, param.Value);
                int status = CurrentDatabase.ExecuteNonQuery(vdBCommand);
                // The message depends only on the action, for example 'D' gives 'Records deleted
                // Successfully.', and is built once ExecuteNonQuery returns.
                Result = "Records " + statusfortran + " Successfully.";
            }
            catch (Exception ex)
            {
                // Any failure returns an empty string instead of a success message.
                Result = string.Empty;
                Helper.SendException(ex);
            }
            return Result;
        }

        /// <summary>
        /// Loads the instruction with this cinstructionreferenceno, with company and client names
        /// from Fnchkvalue and the reason text from the lookup. The inner join on reason code drops
        /// rows whose code has no lookup entry.
        /// </summary>
        public DataTable getUnFreezeDetails(string vInstructionID)
        {
            DataSet ds = null;
            StringBuilder sbsql = new StringBuilder();
            try
            {
                sbsql.Append("select t.cclientboid,t.cisincode,Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, t.cisincode) AS Ccompanyname,");
                sbsql.Append("Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, t.cclientboid) AS Cclientname,t.nreasoncode,t.nfreezeunfreezelevel,t.nquantity,r.creasondescription");
                sbsql.AppendFormat(" from tbl936937accountfreezeunfreeze t,tblfreezeunfreezereasonlookup r where t.nreasoncode=r.nreasoncode and t.cinstructionreferenceno=:cinstructionreferenceno and t.nfirmnumber={0}"
                    ,user.FirmNumber);
                DbCommand vdBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbsql));
                CurrentDatabase.AddInParameter(vdBCommand, "cinstructionreferenceno", DbType.AnsiString, vInstructionID);
                ds = CurrentDatabase.ExecuteDataSet(vdBCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns all columns of the firm's rows whose cfreezereferenceno equals the given id, of
        /// either file type.
        /// </summary>
        public DataTable CheckUnFreezeDetail(string vInstructionID)
        {
            DataSet ds = null;
            StringBuilder sbsql = new StringBuilder();
            try
            {
                sbsql.Append("  select * from tbl936937accountfreezeunfreeze t ");
                sbsql.AppendFormat(" where t.cfreezereferenceno = :cfreezereferenceno and t.nfirmnumber = {0} ", user.FirmNumber);
                DbCommand vdBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbsql));
                CurrentDatabase.AddInParameter(vdBCommand, "cfreezereferenceno", DbType.AnsiString, vInstructionID);
                ds = CurrentDatabase.ExecuteDataSet(vdBCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Lists active ('A') rows of the chosen type. A non-blank vClientID filters freeze rows by
        /// client and unfreeze rows by reference number, and a blank one returns every row of that
        /// type.
        /// </summary>
        public DataTable getFreezeUnFreezeDetailsforEdit(string vClientID,bool IsFreeze)
        {
            DataSet ds = null;
            StringBuilder sbsql = new StringBuilder();
            try
            {

                sbsql.Append(" select t.cclientboid,t.cisincode,Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, t.cisincode) AS Ccompanyname, ");
                sbsql.Append(" Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, t.cclientboid) AS Cclientname,t.nreasoncode,t.nfreezeunfreezelevel, ");
                sbsql.Append(" t.nquantity,r.creasondescription,t.cremarks,t.creasondescription as FreezeDesc,t.ntransaction,t.rowid,t.cfreezereferenceno,t.dexecutiondate ");
                sbsql.Append(" from tbl936937accountfreezeunfreeze t, tblfreezeunfreezereasonlookup r where t.nreasoncode = r.nreasoncode ");
                sbsql.AppendFormat("and t.nfirmnumber = {0} and t.cstatusflag = 'A' ", user.FirmNumber);
                sbsql.AppendFormat(" and t.nfiletype = {0}", IsFreeze ? 936 : 937);
                if (IsFreeze && !string.IsNullOrWhiteSpace(vClientID))
                    sbsql.Append(" and t.cclientboid=:vclientid ");
                else if (!IsFreeze && !string.IsNullOrWhiteSpace(vClientID))
                    sbsql.Append(" and t.cfreezereferenceno=:vclientid ");
                DbCommand vdBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbsql));
                // The parameter is bound only when the placeholder was appended, so both
                // conditions must test the same blank check.
                if (!string.IsNullOrWhiteSpace(vClientID))
                    CurrentDatabase.AddInParameter(vdBCommand, "vclientid", DbType.AnsiString, vClientID);
                ds = CurrentDatabase.ExecuteDataSet(vdBCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
    }
}
