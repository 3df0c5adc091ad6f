/*
 * Reads and edits client-specific depository charges in the Tblspecificdpclintcharges table and
 * the fee lookups that go with them, scoped to the current user's firm number. The three read
 * methods each run a SQL string through CurrentDatabase and return the first table of the result.
 * SetClientSpecificCharges builds an insert, update or delete from a model's CACTION and runs it
 * as a non-query. Text values in that statement go through SqlText before they are placed inside
 * quotes.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using Model.User;
using Model.Utility;

namespace DataAccessLayer.Utility
{
    public class dalClientSpecificCharges : DALBase
    {
        /// <summary>
        /// The user passed here is the one whose FirmNumber scopes every query below.
        /// </summary>
        public dalClientSpecificCharges(modUsers user)
            : base(user)
        {
        }

        /// <summary>
        /// Returns distinct main fee code and description pairs for the firm, sorted by code,
        /// leaving out the two codes listed in the NOT IN clause.
        /// </summary>
        public DataTable getFeesMainCode()
        {
            DataSet retDs = null;
            string lStr = string.Empty;

            try
            {

                lStr = string.Format(@"Select distinct CFEESMAINCODE,CFEESMAINDESCRIPTION from tblclfees   
                                              where nfirmnumber = {0} and cfeesmaincode not in ('*SELVOTEC*','*NSDLCM*') order by cfeesmaincode asc", user.FirmNumber);


                DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(lStr));

                retDs = CurrentDatabase.ExecuteDataSet(dbCmd);
            }
            catch (Exception err)
            {
                Helper.SendException(err);
            }

            return retDs.Tables[0];
        }

        /// <summary>
        /// Returns every column of tbldpclfees for a fixed list of fee codes, sorted by code; the
        /// rows are not filtered by firm number.
        /// </summary>
        public DataTable getFeesCode()
        {
            DataSet retDs = null;
            string lStr = string.Empty;

            try
            {
                
                lStr = string.Format(@"select *   
                                              from tbldpclfees where nfeescode in (6,7,8,9,10,11,12,13,14,15,29,30,31,32,39,40,41,42,46,59,60) order by nfeescode asc", user.FirmNumber);


                DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(lStr));

                retDs = CurrentDatabase.ExecuteDataSet(dbCmd);
            }
            catch (Exception err)
            {
                Helper.SendException(err);
            }

            return retDs.Tables[0];
        }

        /// <summary>
        /// Lists the firm's client-specific charges with their main-fee and fee descriptions, plus
        /// the row address needed to identify each row.
        /// </summary>
        public DataTable GetClientSpecificCharges()
        {
            DataSet retDs = null;

            try
            {
                StringBuilder lSb = new StringBuilder();
                lSb.Append("Select t.CFEESMAINCODE, c.cfeesmaindescription, t.NFEESCODE, f.cfeesdescription, ");
                // ROWID is Oracle's physical row address, returned under the alias CROWID.
                lSb.Append("t.CDPID, t.CCLIENTBOID, t.NCHARGES, t.dchargestartdate, t.dchargeenddate, t.ROWID as CROWID ");
                lSb.Append("  from Tblspecificdpclintcharges t, tblclfees c, tbldpclfees f ");
                // The (+) markers are Oracle outer joins, so a charge row is kept even when no
                // matching fee row exists; its descriptions then come back null.
                lSb.Append(" where t.nfirmnumber = c.nfirmnumber(+) ");
                lSb.Append("   and t.cfeesmaincode = c.cfeesmaincode(+) ");
                lSb.Append("   and t.nfeescode = c.nfeescode(+) ");
                lSb.Append("   and t.nfeescode = f.nfeescode(+) ");
                lSb.AppendFormat("   and t.nfirmnumber = {0} ", user.FirmNumber);

                DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(lSb));

                retDs = CurrentDatabase.ExecuteDataSet(dbCmd);
            }
            catch (Exception err)
            {
                Helper.SendException(err);
            }

            return retDs.Tables[0];
        }

        /// <summary>
        /// Returns "99~Record Updated Successfully" when at least one row is affected and an empty
        /// string otherwise, for example when an edit or delete matches nothing.
        /// </summary>
        public string SetClientSpecificCharges(modClientSpecificCharges vmodClientSpecificCharges)
        {
            string result = string.Empty;

            using (DbCommand dbCmd = null)
            {
                try
                {
                    StringBuilder lSb = new StringBuilder();

                    // CACTION is compared case-sensitively, so only "Add", "Edit" and "Delete"
                    // select a statement.
                    if (vmodClientSpecificCharges.CACTION == "Add")
                    {
                        lSb.Append("Insert Into Tblspecificdpclintcharges");
                        lSb.AppendFormat(" (Nfirmnumber, Cfeesmaincode, Nfeescode, Cdpid, Cclientboid, Ncharges, Dchargestartdate,Dchargeenddate)", user.FirmNumber);
                        // Dates use the ddMMMyyyy pattern, a two-digit day, abbreviated month name
                        // and four-digit year; the month name comes from the current culture.
                        lSb.AppendFormat("Values ({0}, '{1}', {2}, '{3}', '{4}', {5}, '{6:ddMMMyyyy}', '{7:ddMMMyyyy}')",
                                            user.FirmNumber, SqlText(vmodClientSpecificCharges.CFEESMAINCODE), vmodClientSpecificCharges.NFEESCODE,
                                            SqlText(vmodClientSpecificCharges.CDPID),
                                            SqlText(vmodClientSpecificCharges.CCLIENTBOID), vmodClientSpecificCharges.NCHARGES, vmodClientSpecificCharges.DCHARGESTARTDATE, vmodClientSpecificCharges.DCHARGEENDDATE);
                    }
                    else if (vmodClientSpecificCharges.CACTION == "Edit")
                    {
                        // An edit changes only NCHARGES. The row is matched on firm, main fee
                        // code, fee code, DP id and client BO id, so the charge dates stay as they
                        // are.
                        lSb.Append("Update Tblspecificdpclintcharges");
                        lSb.AppendFormat(" Set Ncharges = {0}", vmodClientSpecificCharges.NCHARGES);
                        lSb.AppendFormat(" Where Nfirmnumber = {0}", user.FirmNumber);
                        lSb.AppendFormat(" And Cfeesmaincode = '{0}'", SqlText(vmodClientSpecificCharges.CFEESMAINCODE));
                        lSb.AppendFormat(" And Nfeescode = {0}", vmodClientSpecificCharges.NFEESCODE);
                        lSb.AppendFormat(" And Cdpid = '{0}'", SqlText(vmodClientSpecificCharges.CDPID));
                        lSb.AppendFormat(" And Cclientboid = '{0}'", SqlText(vmodClientSpecificCharges.CCLIENTBOID));
                    }
                    else if (vmodClientSpecificCharges.CACTION == "Delete")
                    {
                        // A delete matches on the same five key columns as an edit, so every row
                        // sharing that key is removed.
                        lSb.Append("Delete From Tblspecificdpclintcharges");
                        lSb.AppendFormat(" Where Nfirmnumber = {0}", user.FirmNumber);
                        lSb.AppendFormat(" And Cfeesmaincode = '{0}'", SqlText(vmodClientSpecificCharges.CFEESMAINCODE));
                        lSb.AppendFormat(" And Nfeescode = {0}", vmodClientSpecificCharges.NFEESCODE);
                        lSb.AppendFormat(" And Cdpid = '{0}'", SqlText(vmodClientSpecificCharges.CDPID));
                        lSb.AppendFormat(" And Cclientboid = '{0}'", SqlText(vmodClientSpecificCharges.CCLIENTBOID));
                    }

                    DbCommand sqlCmd = CurrentDatabase.GetSqlStringCommand(lSb.ToString());
                    int Values = CurrentDatabase.ExecuteNonQuery(sqlCmd);
                    if (Values > 0)
                        result = "99~Record Updated Successfully";

                }
                catch (Exception err)
                {                    
                    Helper.SendException(err);
                }
            }
            return result;
        }

        /// <summary>
        /// Prepares a value to sit inside single quotes in SQL text, for example O'Neil becomes
        /// O''Neil; null input yields empty text.
        /// </summary>
        private static string SqlText(object value)
        {
            string text = Convert.ToString(value);
            return text == null ? string.Empty : text.Replace("'", "''");
        }

    }
}
