/*
 * Reads and writes rows of the Tblnarrationmaster table in an Oracle database. NarrationMaster
 * loads every row through the inherited CurrentDatabase helper, while ConfigNarrationMaster opens
 * its own connection and transaction to insert or update one row, chosen by the model's CACTION.
 * Both pass exceptions to Helper.SendException instead of rethrowing them.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using Oracle.ManagedDataAccess.Client;
using Model;
using Model.Masters.GeneralMaster;
using Model.User;

namespace DataAccessLayer.Masters.GeneralMaster
{
    public class dalNarrationMaster : DALBase
    {
        public dalNarrationMaster(modUsers oUsers) : base(oUsers) { }


        public DataTable NarrationMaster()
        {
            DataSet ods = new DataSet();
            try
            {
                StringBuilder oSelect = new StringBuilder();
                oSelect.Append("Select * From Tblnarrationmaster");
                DbCommand oCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(oSelect));
                ods = CurrentDatabase.ExecuteDataSet(oCmd);

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }

            // Only the first table of the result set is returned, since the query selects from one
            // table.
            return ods.Tables[0];
        }

        public String ConfigNarrationMaster(modNarrationMaster mmodNarrationMaster)
        {
            String cMessage = string.Empty;
            int nData = 0;
            // A separate connection is built from the current user's connection string, so this
            // write does not share CurrentDatabase's connection.
            dynamic oCOracle = DBConnection.OraConnection(DBConnection.getConnectionString(user), false);
            oCOracle.Open();
            dynamic oCommand = oCOracle.CreateCommand();
            // Values are matched to the :CNACODE and :CNADESC placeholders by name, not by the
            // order in which parameters are added.
            oCommand.BindByName = true;
            dynamic oTransaction = oCOracle.BeginTransaction();
            string oSq;
            try
            {

                if ((mmodNarrationMaster != null))
                {

                    // The comparison is case-sensitive, and a CACTION other than "Add" or "Edit"
                    // builds no statement text.
                    if ((mmodNarrationMaster.CACTION == "Add"))
                    {
                        //'Insert Query for Tblnarrationmaster

                        oCommand.CommandText = string.Format("insert into Tblnarrationmaster");
                        oSq = string.Format("(CNACODE, CNADESC) values ");

                        oCommand.CommandText += oSq;

                        oSq = string.Format("(:CNACODE, :CNADESC) ");
                        // A null code or description is sent as DBNull, so the column receives SQL
                        // NULL.
                        oCommand.Parameters.Add(new OracleParameter("CNACODE", (object)mmodNarrationMaster.CNARRATIONCODE ?? DBNull.Value));
                        oCommand.Parameters.Add(new OracleParameter("CNADESC", (object)mmodNarrationMaster.CNARRATIONDESC ?? DBNull.Value));
                        oCommand.CommandText += oSq;
                    }
                    //'### EDIT Clause
                    else if ((mmodNarrationMaster.CACTION == "Edit"))
                    {
                        //'### Update for Tblnarrationmaster ***************************
                        oCommand.CommandText = string.Format("Update Tblnarrationmaster");
                        oSq = string.Format(" Set CNADESC = :CNADESC");
                        oCommand.Parameters.Add(new OracleParameter("CNADESC", (object)mmodNarrationMaster.CNARRATIONDESC ?? DBNull.Value));
                        oCommand.CommandText += oSq;
                        oSq = string.Format(" Where CNACODE = :CNACODE");
                        oCommand.Parameters.Add(new OracleParameter("CNACODE", (object)mmodNarrationMaster.CNARRATIONCODE ?? DBNull.Value));
                        oCommand.CommandText += oSq;
                    }

                    // The affected-row count is stored but not checked, so an Edit whose code
                    // matches no row still reports success.
                    nData = Convert.ToInt32(oCommand.ExecuteNonQuery());
                    cMessage = "Records updated Sucessfully.";
                    oTransaction.Commit();

                }

            }
            catch (Exception ex)
            {
                // On failure cMessage stays empty, which is how the caller can tell that nothing
                // was saved.
                oTransaction.Rollback();
                Helper.SendException(ex);
            }
            finally
            {
                // Runs on every path, including a null model, where the transaction is opened but
                // never committed.
                oTransaction.Dispose();
                oCommand.Dispose();
                oCOracle.Close();
                oCOracle.Dispose();
            }

            return cMessage;
        }



    }
}
