/*
 * Reads and writes the valuation slab rows kept for the current user's firm, and the fee codes
 * they hang on. getBSDAFeesDescription lists the firm's fee codes with a text label for their
 * numeric type and a flag for whether slab rows exist, and getValuationDetails returns the slab
 * rows of one fee code. saveBSDAValuationdata inserts the same set of slab rows under each of
 * several fee codes, and UpdateBSDAValuation replaces one fee code's rows by deleting and then
 * reinserting them. Each write runs in its own transaction. Every query and write is restricted by
 * user.FirmNumber, taken from the user model passed to the constructor.
 */
#region USING DIRECTIVES

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using Model;
using Model.User;
using Model.Masters;

#endregion

namespace DataAccessLayer.Masters
{
    /// <summary>
    /// The read methods go through CurrentDatabase, while the two write methods open their own
    /// connection and transaction from DBConnection and dispose of them in finally blocks before
    /// returning.
    /// </summary>
    public class dalBSDAMaster : DALBase
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Master Constructor. with User Model
        /// </summary>
        /// <param name="user">a User Model details</param>
        public dalBSDAMaster(modUsers user) : base(user) { }
        #endregion         

        #region PUBLIC METHODS
        /// <summary>
        /// Get BSDA Fees Descriptions
        /// </summary>
        /// <returns></returns>
        public DataTable getBSDAFeesDescription()
        {
            DataSet DS = null;
            string strQry = string.Empty;
            try
            {
                #region WriteSQL
                strQry = string.Empty;

                // Distinct is needed because the outer join below yields one row per matching slab
                // row, so a fee code with several slab rows would otherwise be listed several
                // times.
                strQry += " Select Distinct Tblclfees.Cfeesmaincode, Tblclfees.Cfeesmaindescription, ";
                // Maps Namccode values 0 through 12 to a label, e.g. 4 gives 'Half Yearly
                // Prorata'; any other value, including null, leaves Camctype null since the Case
                // has no Else.
                strQry += "                 Case ";
                strQry += "                     When Tblclfees.Namccode = 0 Then ";
                strQry += "                      'Yearly' ";
                strQry += "                     When Tblclfees.Namccode = 1 Then ";
                strQry += "                      'Yearly Prorata' ";
                strQry += "                     When Tblclfees.Namccode = 2 Then ";
                strQry += "                      'Yearly Fixed' ";
                strQry += "                     When Tblclfees.Namccode = 3 Then ";
                strQry += "                      'Half Yearly' ";
                strQry += "                     When Tblclfees.Namccode = 4 Then ";
                strQry += "                      'Half Yearly Prorata' ";
                strQry += "                     When Tblclfees.Namccode = 5 Then ";
                strQry += "                      'Half Yearly Fixed' ";
                strQry += "                     When Tblclfees.Namccode = 6 Then ";
                strQry += "                      'Quarterly' ";
                strQry += "                     When Tblclfees.Namccode = 7 Then ";
                strQry += "                      'Quarterly Prorata' ";
                strQry += "                     When Tblclfees.Namccode = 8 Then ";
                strQry += "                      'Quarterly Fixed' ";
                strQry += "                     When Tblclfees.Namccode = 9 Then ";
                strQry += "                      'Monthly' ";
                strQry += "                     When Tblclfees.Namccode = 10 Then ";
                strQry += "                      'Monthly Prorata' ";
                strQry += "                     When Tblclfees.Namccode = 11 Then ";
                strQry += "                      'Monthly Fixed' ";
                strQry += "                     When Tblclfees.Namccode = 12 Then ";
                strQry += "                      'Life Time AMC' ";
                strQry += "                 End As Camctype, ";
                // Cselect is 1 when the fee code has at least one slab row for the same firm and 0
                // otherwise; e.g. a code with three slab rows yields three identical joined rows
                // with Cselect 1, which Distinct folds into one.
                strQry += "                 Case ";
                strQry += "                     When Tblbsdaslab.Cfeesmaincode Is Null Then ";
                strQry += "                      0 ";
                strQry += "                     Else ";
                strQry += "                      1 ";
                strQry += "                 End As Cselect ";
                strQry += "   From Tblclfees, Tblbsdaslab ";
                // The (+) marks the slab side of an Oracle outer join, so fee codes without slab
                // rows still appear, with null slab columns and therefore Cselect 0.
                strQry += "  Where Tblclfees.Nfirmnumber = Tblbsdaslab.Nfirmnumber(+) ";
                strQry += "    And Tblclfees.Cfeesmaincode = Tblbsdaslab.Cfeesmaincode(+) ";
                // Only the fee table is filtered by firm here; the slab side follows through the
                // join on Nfirmnumber above.
                strQry += string.Format("    And Tblclfees.Nfirmnumber = {0} ", user.FirmNumber);
                // In LIKE only % is a wildcard, so this drops fee codes whose first character is a
                // literal asterisk.
                strQry += "    And Tblclfees.Cfeesmaincode Not Like '*%' ";
                strQry += "  Order By Tblclfees.Cfeesmaincode ";
                #endregion

                DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQry));
                DS = CurrentDatabase.ExecuteDataSet(dbCmd);
            }
            catch (Exception ex) { Helper.SendException(ex); }
            // The query returns a single result set, which is the first table of the DataSet.
            return DS.Tables[0];
        }

        /// <summary>
        /// Get Valuation Details
        /// </summary>
        /// <param name="vFeesCode">Fess Codes</param>
        /// <returns></returns>
        public DataTable getValuationDetails(string vFeesCode)
        {
            DataSet DS = null;
            StringBuilder strQry = new StringBuilder();

            #region WriteSQL
            // These lines pass no format arguments and contain no braces, so AppendFormat copies
            // them unchanged.
            strQry.AppendFormat(" Select t.Nholdingvaluationfrom, t.Nholdingvaluationto, t.Ndebtsecuritiesvaluationfrom, ");
            strQry.AppendFormat("        t.Ndebtsecuritiesvaluationto, t.Ncharges, t.Dchargestartdate, t.Dchargeenddate ");
            strQry.AppendFormat("   From Tblbsdaslab t ");
            // The fee code is bound as a named parameter, added to the command after it is created
            // below.
            strQry.AppendFormat("  Where t.Cfeesmaincode = :vFeesCode ");
            strQry.AppendFormat("    And t.Nfirmnumber = '{0}' ", user.FirmNumber);
            // Ordinal positions sort by holding from, holding to, debt from, debt to, charges and
            // start date; Asc applies to the last key only, but the others default to ascending.
            strQry.AppendFormat("  Order By 1, 2, 3, 4, 5, 6 Asc ");
            #endregion

            // Convert.ToString calls StringBuilder.ToString, giving the full query text.
            DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQry));
            CurrentDatabase.AddInParameter(dbCmd, ":vFeesCode", DbType.String, vFeesCode);
            DS = CurrentDatabase.ExecuteDataSet(dbCmd);

            // An unknown fee code yields an empty table rather than an error.
            return DS.Tables[0];
        }

        /// <summary>
        /// To Save BSDA Valuation data
        /// </summary>
        /// <param name="vlistmodFeescodes">FeesCodes list</param>
        /// <param name="vlistmodBSDAMaster">BSDA Valuation list</param>
        /// <returns>Returns a status message</returns>
        public string saveBSDAValuationdata(List<modFeesCodes> vlistmodFeescodes, List<modBSDAMaster> vlistmodBSDAMaster)
        {
            string strRet = string.Empty;
            // The command created from this connection exposes BindByName and ArrayBindCount,
            // which the array-bound insert below relies on.
            var connection = DBConnection.OraConnection(DBConnection.getConnectionString(user),false);
            connection.Open();

            // Holds only the count from the last fee code's insert; it stays 0 when the fee code
            // list is empty.
            int iRowCOunt = 0;

            // One transaction covers every fee code, so a failing insert rolls back the rows
            // already inserted for earlier codes.
            var transaction = connection.BeginTransaction();
            var command = connection.CreateCommand();

            try
            {
                command.Transaction = transaction;
                
                // Each fee code receives a copy of every slab row: 2 fee codes and 3 slabs give
                // two executions inserting 6 rows in all.
                foreach (var record in vlistmodFeescodes)
                {
                    // Parameters from the previous fee code must be removed before parameters with
                    // the same names are added again.
                    command.Parameters.Clear();
                    #region INSERT

                    //For Insert
                    command.CommandText = "Insert Into Tblbsdaslab (nfirmnumber, cfeesmaincode, nholdingvaluationfrom, nholdingvaluationto, ";
                    // The firm number is concatenated into the VALUES list, so only the other
                    // eight columns are bound.
                    command.CommandText += " Ndebtsecuritiesvaluationfrom, Ndebtsecuritiesvaluationto, ncharges, dchargestartdate, dchargeenddate ) Values (" + user.FirmNumber;
                    command.CommandText += ", :i_Cfeesmaincode, :i_Nholdingvaluationfrom, :i_Nholdingvaluationto,:i_Ndebtsecuritiesvaluationfrom,:i_Ndebtsecuritiesvaluationto,:i_Ncharges, ";
                    command.CommandText += ":i_Dchargestartdate,:i_Dchargeenddate)";

                    command.CommandType = CommandType.Text;
                    // Parameters are matched to the placeholders by name rather than by the order
                    // they are added.
                    command.BindByName = true;
                    // Array binding runs the statement once per array element, so every parameter
                    // array must hold exactly vlistmodBSDAMaster.Count items, which is why the
                    // single fee code is repeated that many times.
                    command.ArrayBindCount = vlistmodBSDAMaster.Count;
                    // Enum.Parse resolves the provider's type name against the enum type returned
                    // by DBConnection.OraDbType() at run time.
                    command.Parameters.Add(":i_Cfeesmaincode", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), Enumerable.Repeat(record.CFEESMAINCODE, vlistmodBSDAMaster.Count).ToArray(), ParameterDirection.Input);
                    command.Parameters.Add(":i_Nholdingvaluationfrom", Enum.Parse(DBConnection.OraDbType(), "Int64"), vlistmodBSDAMaster.Select(x => x.NVALUTIONFROM).ToArray(), ParameterDirection.Input);
                    command.Parameters.Add(":i_Nholdingvaluationto", Enum.Parse(DBConnection.OraDbType(), "Int64"), vlistmodBSDAMaster.Select(x => x.NVALUATIONTO).ToArray(), ParameterDirection.Input);
                    command.Parameters.Add(":i_Ndebtsecuritiesvaluationfrom", Enum.Parse(DBConnection.OraDbType(), "Int64"), vlistmodBSDAMaster.Select(x => x.NDEBTVALUTIONFROM).ToArray(), ParameterDirection.Input);
                    command.Parameters.Add(":i_Ndebtsecuritiesvaluationto", Enum.Parse(DBConnection.OraDbType(), "Int64"), vlistmodBSDAMaster.Select(x => x.NDEBTVALUATIONTO).ToArray(), ParameterDirection.Input);
                    command.Parameters.Add(":i_Ncharges", Enum.Parse(DBConnection.OraDbType(), "Double"), vlistmodBSDAMaster.Select(x => x.NCHARGES).ToArray(), ParameterDirection.Input);
                    // Dates are bound as dd/MM/yyyy strings, e.g. 5 March gives "05/03/...",
                    // whereas UpdateBSDAValuation binds them as Date values; Convert.ToDateTime
                    // turns a null into DateTime.MinValue.
                    command.Parameters.Add(":i_Dchargestartdate", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vlistmodBSDAMaster.Select(x => Convert.ToDateTime(x.DSTARTDATE).ToString("dd/MM/yyyy")).ToArray(), ParameterDirection.Input);
                    command.Parameters.Add(":i_Dchargeenddate", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vlistmodBSDAMaster.Select(x => Convert.ToDateTime(x.DENDDATE).ToString("dd/MM/yyyy")).ToArray(), ParameterDirection.Input);

                    // With array binding the count covers all elements, e.g. 3 for three slab
                    // rows.
                    int iRecordCount = command.ExecuteNonQuery();

                    iRowCOunt = iRecordCount;

                    #endregion
                }
                // Committed only after every fee code has been inserted.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // The exception is reported through Helper.SendException and not rethrown, so the
                // caller learns the outcome only from the returned string.
                transaction.Rollback();
                Helper.SendException(ex);
            }
            finally
            {
                // Runs on success and failure alike, releasing the command, transaction and
                // connection in that order.
                command.Dispose();
                transaction.Dispose();
                connection.Dispose();
            }

            // Row counts and the initial 0 are all non-negative, so this test yields the message
            // text whenever the method reaches it.
            strRet = iRowCOunt < 0 ? string.Empty : "Records save Successfully.";
            return strRet;
        }
        /// <summary>
        /// To Update BSDA Valuation data
        /// </summary>
        /// <param name="vmodFeescodes">FeesCodes</param>
        /// <param name="vlistmodBSDAMaster">BSDA Valuation list</param>
        /// <returns>Returns a status message</returns>
        public string UpdateBSDAValuation(modFeesCodes vmodFeescodes, List<modBSDAMaster> vlistmodBSDAMaster)
        {
            string strRet = string.Empty;
            var connection = DBConnection.OraConnection(DBConnection.getConnectionString(user),false);
            connection.Open();

            // Delete and insert share one transaction, so if the insert fails the rollback
            // restores the deleted rows.
            var transaction = connection.BeginTransaction();
            var command = connection.CreateCommand();

            try
            {
                command.Transaction = transaction;

                #region DELETE
                // Removes every slab row of this fee code for the firm first, so the rows passed
                // in replace the old set instead of adding to it.
                command.CommandText = "Delete From Tblbsdaslab Where Nfirmnumber = " + user.FirmNumber + " And Cfeesmaincode = :i_Cfeesmaincode ";
                command.CommandType = CommandType.Text;
                // Added with a value only, leaving the provider to infer the parameter type from
                // the string.
                command.Parameters.Add(":i_Cfeesmaincode", vmodFeescodes.CFEESMAINCODE);

                int iRecordCount = command.ExecuteNonQuery();
                // Clearing keeps the single delete parameter from being mixed with the insert's
                // array-bound parameters.
                command.Parameters.Clear();
                #endregion

                #region INSERT
                // A delete count is 0 or more, so a fee code with no previous rows still proceeds
                // to the insert.
                if (iRecordCount >= 0)
                {
                    // A null or empty list commits just the delete, leaving the fee code without
                    // slab rows; the message is still set because iRecordCount then holds the
                    // delete count.
                    if (vlistmodBSDAMaster != null && vlistmodBSDAMaster.Count > 0)
                    {

                        //For Insert
                        command.CommandText = "Insert Into Tblbsdaslab (nfirmnumber, cfeesmaincode, nholdingvaluationfrom, nholdingvaluationto, ";
                        command.CommandText += "  Ndebtsecuritiesvaluationfrom, Ndebtsecuritiesvaluationto,ncharges, dchargestartdate, dchargeenddate ) Values (" + user.FirmNumber;
                        command.CommandText += ", :i_Cfeesmaincode, :i_Nholdingvaluationfrom, :i_Nholdingvaluationto,:i_Ndebtsecuritiesvaluationfrom,:i_Ndebtsecuritiesvaluationto,:i_Ncharges, ";
                        command.CommandText += ":i_Dchargestartdate,:i_Dchargeenddate)";

                        command.CommandType = CommandType.Text;
                        command.BindByName = true;
                        // As in saveBSDAValuationdata, each array below must match this count, so
                        // the fee code is repeated once per slab row.
                        command.ArrayBindCount = vlistmodBSDAMaster.Count;
                        command.Parameters.Add(":i_Cfeesmaincode", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), Enumerable.Repeat(vmodFeescodes.CFEESMAINCODE, vlistmodBSDAMaster.Count).ToArray(), ParameterDirection.Input);
                        command.Parameters.Add(":i_Nholdingvaluationfrom", Enum.Parse(DBConnection.OraDbType(), "Int64"), vlistmodBSDAMaster.Select(x => x.NVALUTIONFROM).ToArray(), ParameterDirection.Input);
                        command.Parameters.Add(":i_Nholdingvaluationto", Enum.Parse(DBConnection.OraDbType(), "Int64"), vlistmodBSDAMaster.Select(x => x.NVALUATIONTO).ToArray(), ParameterDirection.Input);
                        command.Parameters.Add(":i_Ndebtsecuritiesvaluationfrom", Enum.Parse(DBConnection.OraDbType(), "Int64"), vlistmodBSDAMaster.Select(x => x.NDEBTVALUTIONFROM).ToArray(), ParameterDirection.Input);
                        command.Parameters.Add(":i_Ndebtsecuritiesvaluationto", Enum.Parse(DBConnection.OraDbType(), "Int64"), vlistmodBSDAMaster.Select(x => x.NDEBTVALUATIONTO).ToArray(), ParameterDirection.Input);
                        command.Parameters.Add(":i_Ncharges", Enum.Parse(DBConnection.OraDbType(), "Double"), vlistmodBSDAMaster.Select(x => x.NCHARGES).ToArray(), ParameterDirection.Input);
                        // Start and end dates are passed as Date-typed arrays straight from the
                        // model values, without formatting them to text.
                        command.Parameters.Add(":i_Dchargestartdate", Enum.Parse(DBConnection.OraDbType(), "Date"), vlistmodBSDAMaster.Select(x => x.DSTARTDATE).ToArray(), ParameterDirection.Input);
                        command.Parameters.Add(":i_Dchargeenddate", Enum.Parse(DBConnection.OraDbType(), "Date"), vlistmodBSDAMaster.Select(x => x.DENDDATE).ToArray(), ParameterDirection.Input);

                        // Now holds the number of rows inserted, replacing the delete count.
                        iRecordCount = command.ExecuteNonQuery();
                    }
                    transaction.Commit();

                    if (iRecordCount >= 0) { strRet = "Records Updated Successfully."; }
                }
                #endregion
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                Helper.SendException(ex);
            }
            finally
            {
                command.Dispose();
                transaction.Dispose();
                connection.Dispose();
            }


            // An empty string here means the work did not reach the message, e.g. after an
            // exception and rollback.
            return strRet;
        }
        #endregion
    }
}
