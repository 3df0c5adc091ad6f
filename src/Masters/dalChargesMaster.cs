/*
 * Reads and saves fee (charge) settings for the current user's firm in an Oracle database and
 * returns the query results as DataTables. The three queries over fee codes left-outer-join the
 * fee code table to the firm's fee settings, so every code appears even when the firm has no
 * setting for it. They differ only in the filter: one fee main code, the rows marked as default,
 * or a client range, name range or client list for a report. SaveCharges sends one record to a
 * stored procedure inside a transaction, and its output text is returned to the caller.
 */
using Model.Masters;
using Model.User;
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Model;
using System.Data.Common;

namespace DataAccessLayer.Masters
{
    /// <summary>
    /// Every member reads the firm number, and the save also reads the login name and file
    /// directory, from the user that the constructor hands to the base class.
    /// </summary>
    public class dalChargesMaster : DALBase
    {
        public dalChargesMaster(modUsers _User): base(_User)
        {
        }

        /// <summary>
        /// Lists fee main codes and their descriptions for the firm. DISTINCT applies to the whole
        /// selected row, so one code shows up more than once if its description, default flag,
        /// holding check or namccode differs between rows.
        /// </summary>
        public DataTable getFeesDescription()
        {
            DataSet ds = null;
            string strSQL = string.Empty;
            try
            {
                // The firm number is formatted straight into the SQL text, while the other
                // queries' filter values are bound as parameters.
                strSQL = string.Format(@"select distinct(cfeesmaincode),cfeesmaindescription,csetasdefault,choldingcheck, namccode  
                                              from Tblclfees where nfirmnumber = {0} order by cfeesmaincode asc", user.FirmNumber);
                DbCommand cmd1 = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
                ds = CurrentDatabase.ExecuteDataSet(cmd1);
            }
            catch (Exception ex)
            {
                // The exception is reported here and not rethrown.
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns one row per fee code, filled with the firm's settings for the given fee main
        /// code, or nulls where none exist.
        /// </summary>
        public DataTable getChargesMaster(string _FeesMainCode)
        {
            DataSet ds = null;
            string strSQL = string.Empty;
            try
            {
                // In Oracle's (+) syntax, putting (+) on every Tblclfees condition keeps the firm
                // and main-code filters inside the outer join, so unmatched fee codes still
                // appear. Null start and end dates are replaced by fixed defaults so that ordering
                // and date checks always have a value.
                strSQL = string.Format(@"SELECT Tbldpclfees.Nfeescode, Tbldpclfees.Cfeesdescription, Tblclfees.Nfixedamount,
                                                  Tblclfees.Nminimum, Tblclfees.Nmaximum, Tblclfees.Npercentage, Tblclfees.Npercertificate,
                                                  Tblclfees.Ccertqty, Tblclfees.Nmultipleoff, Tblclfees.Nfree,
                                                  Nvl(Tblclfees.Dchargestartdate, To_Date('01/04/2007', 'dd/mm/yyyy')) AS Dchargestartdate,
                                                  Nvl(Tblclfees.Dchargesenddate, To_Date('31/12/2999', 'dd/mm/yyyy')) AS Dchargesenddate,
                                                  Cfeesmaincode, Cfeesmaindescription, Coperator, Namccode, Csetasdefault, Choldingcheck
                                             FROM Tbldpclfees, Tblclfees
                                            WHERE Tbldpclfees.Nfeescode = Tblclfees.Nfeescode(+)
                                              AND Tblclfees.Nfirmnumber(+) = {0}
                                             AND Tblclfees.Cfeesmaincode(+) = :FeesMainCode
                                            ORDER BY Nfeescode, Dchargestartdate", user.FirmNumber);
                DbCommand cmd1 = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
                // The parameter name matches the :FeesMainCode placeholder in the SQL and binds
                // the value rather than formatting it into the text.
                CurrentDatabase.AddInParameter(cmd1, "FeesMainCode", DbType.AnsiString, _FeesMainCode);
                ds = CurrentDatabase.ExecuteDataSet(cmd1);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Saves one charge record by calling SP_CHARGES. CACTION is passed as imuact to the
        /// procedure, and the procedure reports its outcome in Oresult.
        /// </summary>
        public string SaveCharges(modChargeMaster _ChargeMaster)
        {
            string result = string.Empty;
            DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_CHARGES");
            // Oresult is declared with a size of 5000 so the procedure can return a long message.
            CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
            CurrentDatabase.AddInParameter(cmd, "imuact", DbType.AnsiString, _ChargeMaster.CACTION);
            CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "icfeescode", DbType.AnsiString, _ChargeMaster.CFEESMAINCODE);
            CurrentDatabase.AddInParameter(cmd, "icdescription", DbType.AnsiString, _ChargeMaster.CFEESMAINDESCRIPTION);
            CurrentDatabase.AddInParameter(cmd, "icusername", DbType.AnsiString, user.LoginName);
            CurrentDatabase.AddInParameter(cmd, "inamccode", DbType.Int32, _ChargeMaster.NAMCCODE);
            CurrentDatabase.AddInParameter(cmd, "icfilename", DbType.AnsiString, _ChargeMaster.CFILENAME);
            CurrentDatabase.AddInParameter(cmd, "icfiledirectory", DbType.AnsiString, user.DBFileDirectory);
            CurrentDatabase.AddInParameter(cmd, "icdefault", DbType.AnsiString, _ChargeMaster.CSETASDEFAULT);
            CurrentDatabase.AddInParameter(cmd, "icholdingcheck", DbType.AnsiString, _ChargeMaster.CHOLDINGCHECK);
            CurrentDatabase.AddInParameter(cmd, "ichvslabfile", DbType.AnsiString, _ChargeMaster.CHVSLABFILE);
            // The callback reads Oresult after the command runs inside Helper.BeginTran. Whatever
            // BeginTran returns is then assigned to result.
            result = Helper.BeginTran(CurrentDatabase, cmd, () => result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult")));
            // The first two characters of the result are dropped before it is returned, so the
            // returned string must be at least two characters long or Substring throws.
            return result.Substring(2);
        }

        /// <summary>
        /// Same columns as getChargesMaster, but filtered to settings flagged CSETASDEFAULT = 'Y'
        /// rather than to one main code.
        /// </summary>
        public DataTable getDefaultChargesMaster()
        {
            DataSet ds = null;
            string strSQL = string.Empty;
            try
            {
                // This flag condition has no (+), so fee codes with no matching firm row fail it
                // and are left out, unlike the other queries.
                strSQL = string.Format(@"SELECT Tbldpclfees.Nfeescode, Tbldpclfees.Cfeesdescription, Tblclfees.Nfixedamount,
                                                  Tblclfees.Nminimum, Tblclfees.Nmaximum, Tblclfees.Npercentage, Tblclfees.Npercertificate,
                                                  Tblclfees.Ccertqty, Tblclfees.Nmultipleoff, Tblclfees.Nfree,
                                                  Nvl(Tblclfees.Dchargestartdate, To_Date('01/04/2007', 'dd/mm/yyyy')) AS Dchargestartdate,
                                                  Nvl(Tblclfees.Dchargesenddate, To_Date('31/12/2999', 'dd/mm/yyyy')) AS Dchargesenddate,
                                                  Cfeesmaincode, Cfeesmaindescription, Coperator, Namccode, Csetasdefault, Choldingcheck
                                             FROM Tbldpclfees, Tblclfees
                                            WHERE Tbldpclfees.Nfeescode = Tblclfees.Nfeescode(+)
                                              AND Tblclfees.Nfirmnumber(+) = {0}
                                             AND TBLCLFEES.CSETASDEFAULT = 'Y'
                                            ORDER BY Nfeescode, Dchargestartdate", user.FirmNumber);
                DbCommand cmd1 = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
                ds = CurrentDatabase.ExecuteDataSet(cmd1);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Builds the report query step by step. EntireClient skips all client filters. Otherwise
        /// the first filter that applies is used, in this order: a code range, a name range, the
        /// selected client list, and finally a single CFEESMAINCODE.
        /// </summary>
        public DataTable getChargesMasterRpt(modChargeMaster _modChargeMaster)
        {
            DataSet ds = null;
            StringBuilder strSQL = new StringBuilder();
            bool addRange = false;
            string[] inClients = null;
            try
            {
                strSQL.Append(string.Format(@"SELECT Tbldpclfees.Nfeescode, Tbldpclfees.Cfeesdescription, Tblclfees.Nfixedamount,
                                                  Tblclfees.Nminimum, Tblclfees.Nmaximum, Tblclfees.Npercentage, Tblclfees.Npercertificate,
                                                  Tblclfees.Ccertqty, Tblclfees.Nmultipleoff, Tblclfees.Nfree,
                                                  Nvl(Tblclfees.Dchargestartdate, To_Date('01/04/2007', 'dd/mm/yyyy')) AS Dchargestartdate,
                                                  Nvl(Tblclfees.Dchargesenddate, To_Date('31/12/2999', 'dd/mm/yyyy')) AS Dchargesenddate,
                                                  Cfeesmaincode, Cfeesmaindescription, Coperator, Namccode, Csetasdefault, Choldingcheck
                                             FROM Tbldpclfees, Tblclfees
                                            WHERE Tbldpclfees.Nfeescode = Tblclfees.Nfeescode(+)
                                              AND Tblclfees.Nfirmnumber(+) = {0} ", user.FirmNumber));
                if (!_modChargeMaster.EntireClient)
                {
                    if (_modChargeMaster.FromClientCode != null && _modChargeMaster.ToClientCode != null)
                    {
                        strSQL.Append("and cfeesmaincode(+) between :FromClientCode and :ToClientCode ");
                        addRange = true;
                    }
                    else if (_modChargeMaster.FromClientName != null && _modChargeMaster.ToClientName != null)
                    {
                        // The name range is compared against the value Dpnsdl.Fnchkvalue returns
                        // for each cfeesmaincode. It reuses the same :FromClientCode and
                        // :ToClientCode placeholders as the code range.
                        strSQL.Append(string.Format("and Dpnsdl.Fnchkvalue('Clmast', {0}, cfeesmaincode(+)) between :FromClientCode and :ToClientCode ", user.FirmNumber));
                        addRange = true;
                    }
                    else if (_modChargeMaster.USDSelectedClientList.Count > 0)
                    {
                        // Each client gets its own numbered placeholder. For example, three
                        // clients give "in (:Client0, :Client1, :Client2)", so the values are
                        // bound rather than pasted into the SQL.
                        inClients = SplitClientList(_modChargeMaster.UDSClients);
                        string[] paramNames = new string[inClients.Length];
                        for (int i = 0; i < inClients.Length; i++)
                            paramNames[i] = ":Client" + i;
                        strSQL.Append(string.Format("and cfeesmaincode(+) in ({0}) ", string.Join(", ", paramNames)));
                    }
                    else
                        strSQL.Append("AND Tblclfees.Cfeesmaincode(+) = :FeesMainCode ");
                }
                strSQL.Append(" ORDER BY Nfeescode, Dchargestartdate ");
                DbCommand cmd1 = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
                if (addRange)
                {
                    // Repeats the branch test above so the code range binds the codes and the name
                    // range binds the names to the same two parameters.
                    bool byCode = _modChargeMaster.FromClientCode != null && _modChargeMaster.ToClientCode != null;
                    CurrentDatabase.AddInParameter(cmd1, "FromClientCode", DbType.AnsiString, byCode ? _modChargeMaster.FromClientCode : _modChargeMaster.FromClientName);
                    CurrentDatabase.AddInParameter(cmd1, "ToClientCode", DbType.AnsiString, byCode ? _modChargeMaster.ToClientCode : _modChargeMaster.ToClientName);
                }
                // This condition holds only when the final else branch ran, so :FeesMainCode is
                // bound only when that placeholder is in the SQL.
                if (!_modChargeMaster.EntireClient && !addRange && inClients == null)
                    CurrentDatabase.AddInParameter(cmd1, "FeesMainCode", DbType.AnsiString, _modChargeMaster.CFEESMAINCODE);
                if (inClients != null)
                {
                    for (int i = 0; i < inClients.Length; i++)
                        CurrentDatabase.AddInParameter(cmd1, "Client" + i, DbType.AnsiString, inClients[i]);
                }
                ds = CurrentDatabase.ExecuteDataSet(cmd1);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Splits a comma-separated client list and unquotes each entry. For example, "'A01',
        /// 'O''B'" becomes "A01" and "O'B": each piece is trimmed, its outer single quotes are
        /// removed and doubled quotes are collapsed.
        /// </summary>
        private static string[] SplitClientList(string clients)
        {
            string[] values = Convert.ToString(clients).Split(',');
            for (int i = 0; i < values.Length; i++)
            {
                string value = values[i].Trim();
                // Entries that are not wrapped in quotes, or are a lone quote, are kept trimmed
                // but otherwise unchanged. An empty input gives one empty entry.
                if (value.Length >= 2 && value[0] == '\'' && value[value.Length - 1] == '\'')
                    value = value.Substring(1, value.Length - 2).Replace("''", "'");
                values[i] = value;
            }
            return values;
        }
    }
}
