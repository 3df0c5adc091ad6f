/*
 * Supports automatic issue of slip books to newly opened accounts. It lists the distinct leaf
 * counts of unallotted books in the 'Y' format and the books having a given count. It also lists
 * accounts opened on a date whose Tblclmast status is '01', and which of a set of accounts already
 * hold a book. Queries are SQL text scoped to the current user's firm. The last query binds each
 * account id as a parameter instead of splicing it into the text.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.User;

namespace DataAccessLayer.Masters.Slipbook
{
    public class dalAutoDISIssuence : DALBase
    {

        public dalAutoDISIssuence(modUsers user) : base(user) { }

        private static string EscapeSqlText(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Undoes literal quoting: 'O''N' becomes O'N. Only a value of two or more characters that
        /// both starts and ends with an apostrophe is changed; a lone apostrophe or an unquoted
        /// value is returned as is.
        /// </summary>
        private static string UnquoteSqlText(string value)
        {
            if (value.Length >= 2 && value.StartsWith("'") && value.EndsWith("'"))
                return value.Substring(1, value.Length - 2).Replace("''", "'");
            return value;
        }

        public DataTable getLeavesDetails(string vSlipBookTag)
        {
            DataSet ds = null;
            StringBuilder vSBQuery = new StringBuilder();
            try
            {

                // Returns distinct leaf counts in ascending order, so each book size appears once;
                // a book running from slip 1 to slip 25 has 25 leaves.
                vSBQuery.Append(" Select Distinct (t.Nendslipno - t.Nstartslipno) + 1 As Nnoleaves ");
                vSBQuery.Append("  From Tblchqbookindet t ");
                vSBQuery.AppendFormat(" Where t.Nfirmnumber = {0} ", user.FirmNumber);
                vSBQuery.Append("   And t.Calloted = 'N' And t.cdisformat='Y'");
                vSBQuery.AppendFormat("  And t.Cslipbooktag = '{0}' ", EscapeSqlText(vSlipBookTag));
                vSBQuery.Append(" Order By 1 ");
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(vSBQuery));
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];

        }

        public DataTable getBookDetails(int vLeaves, string vSlipBookTag)
        {
            DataSet ds = null;
            StringBuilder vSBQuery = new StringBuilder();
            try
            {
                vSBQuery.Append("   Select t.Nbooknumber, t.Nstartslipno, t.Nendslipno, t.Cserialnopfx, t.Cdisformat,t.nendslipno-t.nstartslipno+1 as noofslips  ");
                vSBQuery.Append("   From Tblchqbookindet t ");
                vSBQuery.AppendFormat("  Where t.Nfirmnumber = {0} ", user.FirmNumber);
                vSBQuery.Append("    And t.Calloted = 'N'  And t.cdisformat='Y'");
                vSBQuery.AppendFormat("   And t.Cslipbooktag = '{0}' ", EscapeSqlText(vSlipBookTag));
                // Only books whose size equals vLeaves exactly are returned, earliest start slip
                // first.
                vSBQuery.AppendFormat("   And (t.Nendslipno - t.Nstartslipno) + 1 = {0} ", vLeaves);
                vSBQuery.Append("  Order By t.Nstartslipno ");
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(vSBQuery));
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        public DataTable getNewAccountdetails(DateTime vOpeningdt)
        {
            DataSet ds = null;
            StringBuilder vSBQuery = new StringBuilder();
            try
            {
                // The date is written as day, abbreviated month name and four-digit year with no
                // separators, using the current culture's month names, and placed as a quoted
                // literal.
                vSBQuery.AppendFormat(" Select Distinct  cclientboid from tblcldetails t where t.daccountopeningdate='{0:ddMMMyyyy}' and nfirmnumber={1} ", vOpeningdt, user.FirmNumber);
                // The branch filter goes inside the Tblclmast subquery, so it narrows the accounts
                // the subquery admits.
                vSBQuery.AppendFormat(" and cclientboid in (Select Distinct cclientboid from tblclmast d where d.nfirmnumber={0} and d.cclientstatus='01' {1}) ", user.FirmNumber, user.IsBranchLogin ? GetBranchQuery("tblclmast") : string.Empty);
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(vSBQuery));
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];

        }
        public DataTable getExistingNewAccountdetails(string vBOIDList)
        {
            DataSet ds = null;
            StringBuilder vSBQuery = new StringBuilder();
            try
            {
                // Input such as 'A', 'B' is split on commas, trimmed, cleared of empty entries and
                // unquoted to A and B; a null list becomes no ids.
                string[] vBOIDs = (vBOIDList ?? string.Empty).Split(',')
                    .Select(v => v.Trim())
                    .Where(v => v.Length > 0)
                    .Select(v => UnquoteSqlText(v))
                    .ToArray();
                // Each id gets its own bind name, giving :pBoid0,:pBoid1. An empty list yields IN
                // (NULL), which matches no row, in place of an invalid IN ().
                string vPlaceholders = vBOIDs.Length == 0 ? "NULL" : string.Join(",", Enumerable.Range(0, vBOIDs.Length).Select(i => ":pBoid" + i));

                vSBQuery.Append(" select distinct t.cclientboid from tblclientchq t ");
                vSBQuery.AppendFormat(" where t.nfirmnumber={0} and t.cclientboid in ({1})", user.FirmNumber, vPlaceholders);

                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(vSBQuery));
                // Parameter names are added without the colon, in the same order as the
                // placeholders.
                for (int i = 0; i < vBOIDs.Length; i++)
                    CurrentDatabase.AddInParameter(dbCommand, "pBoid" + i, DbType.AnsiString, vBOIDs[i]);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];

        }
    }
}
