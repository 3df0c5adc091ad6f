/*
 * Reads and writes the state lookup table for one user's session. getStateMasterDetails runs a
 * plain select through the inherited CurrentDatabase and returns its first table.
 * ConfigureStateMaster opens its own connection from the user's connection string. It builds a
 * single anonymous Begin…End block that can clear every default flag and then inserts or updates
 * one state row. The three text columns are bound through AddParameter, and the block runs inside
 * a transaction. Exceptions in either method go to Helper.SendException.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Masters;
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using DataAccessLayer;
using Model.User;
namespace DataAccessLayer.Masters
{
    public class dalStateMaster : DALBase
    {

        /// <summary>
        /// The user model is handed to DALBase; ConfigureStateMaster later builds its connection
        /// string from user.
        /// </summary>
        public dalStateMaster(modUsers oUsers)
            : base(oUsers)
        {
        }

        /// <summary>
        /// Returns every column and row of tblstateslookup as the first table of the DataSet filled
        /// by ExecuteDataSet.
        /// </summary>
        public DataTable getStateMasterDetails()
        {
            DataSet ds = new DataSet();
            try
            {
                StringBuilder strQry = new StringBuilder();
                strQry.Append("select * from tblstateslookup");
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQry));
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns "Records updated Sucessfully." after the block runs and commits. It returns an
        /// empty string when the model is null or when any step throws.
        /// </summary>
        public String ConfigureStateMaster(modStateMaster vModStateMaster)
        {
            String strReturn = String.Empty;
            int nResult = 0;
            var conn = DBConnection.OraConnection(DBConnection.getConnectionString(user), false);
            conn.Open();
            var command = conn.CreateCommand();
            // The transaction starts before the try so the catch block can roll it back.
            var transaction = conn.BeginTransaction();
            try
            {
                StringBuilder sbSql = new StringBuilder();
                ///Inserting StateMaster
                command.Transaction = transaction;
                command.CommandType = CommandType.Text;
                if (vModStateMaster != null)
                {
                    // All statements are concatenated into one block so they run in a single
                    // ExecuteNonQuery within the same transaction. When ACTION is neither "Add"
                    // nor "Edit", the block holds only the optional flag reset.
                    command.CommandText = "Begin ";
                    if (vModStateMaster.Csetasdefault == true)
                    {
                        // Clears the flag on every row first, so the row written later in this
                        // block is the only one left with 'Y'.
                        command.CommandText += "Update tblstateslookup set Csetasdefault = 'N'; ";
                    }

                    if (vModStateMaster.ACTION == "Add")
                    {
                        command.CommandText += string.Format("insert into tblstateslookup");
                        command.CommandText += string.Format("(nstatecode, cstatename, cgststatecode, ncgstpercent, nsgstpercent, nigstpercent, nugstpercent, nunionterritory, cgstnumber, Csetasdefault) values ");
                        // Numbers are formatted straight into the text, while names use bind
                        // placeholders. For example, with code 27, percents 9, 9, 18 and 0, union
                        // territory 0 and default true, this yields
                        // "(27,:cstatename,:cgststatecode,9,9,18,0,0,:cgstnumber, 'Y');".
                        command.CommandText += string.Format("({0},:cstatename,:cgststatecode,{1},{2},{3},{4},{5},:cgstnumber, '{6}');"
                                                    , vModStateMaster.NSTATECODE
                                                    , vModStateMaster.NCGSTPERCENT
                                                    , vModStateMaster.NSGSTPERCENT
                                                    , vModStateMaster.NIGSTPERCENT
                                                    , vModStateMaster.NUGSTPERCENT
                                                    , vModStateMaster.NUNIONTERRITORY
                                                    , vModStateMaster.Csetasdefault == true ? "Y" : "N");
                        // Parameter names omit the colon and must match the :cstatename,
                        // :cgststatecode and :cgstnumber placeholders above.
                        AddParameter(command, "cstatename", vModStateMaster.CSTATENAME);
                        AddParameter(command, "cgststatecode", vModStateMaster.CGSTSTATECODE);
                        AddParameter(command, "cgstnumber", vModStateMaster.CGSTNUMBER);
                    }
                    else if (vModStateMaster.ACTION == "Edit")
                    {
                        command.CommandText += string.Format("Update tblstateslookup set cstatename=:cstatename,");
                        command.CommandText += string.Format(" cgststatecode=:cgststatecode,ncgstpercent={0},nsgstpercent={1},nigstpercent={2},"
                                                   , vModStateMaster.NCGSTPERCENT
                                                   , vModStateMaster.NSGSTPERCENT
                                                   , vModStateMaster.NIGSTPERCENT);
                        command.CommandText += string.Format("nugstpercent={0},nunionterritory={1},cgstnumber=:cgstnumber, Csetasdefault='{2}' "
                                                   , vModStateMaster.NUGSTPERCENT
                                                   , vModStateMaster.NUNIONTERRITORY
                                                   , vModStateMaster.Csetasdefault == true ? "Y" : "N");
                        // The row is located by nstatecode, so an edit never changes the state
                        // code itself.
                        command.CommandText += string.Format("where nstatecode={0};"
                                          , vModStateMaster.NSTATECODE);
                        AddParameter(command, "cstatename", vModStateMaster.CSTATENAME);
                        AddParameter(command, "cgststatecode", vModStateMaster.CGSTSTATECODE);
                        AddParameter(command, "cgstnumber", vModStateMaster.CGSTNUMBER);
                    }
                    command.CommandText += "End; ";
                    nResult = command.ExecuteNonQuery();
                    strReturn = "Records updated Sucessfully.";
                    transaction.Commit();
                }
            }

            catch (Exception e)
            {
                // Rollback transaction. 
                transaction.Rollback();
                Helper.SendException(e);
            }
            finally
            {
                // Runs on success and on failure, so the connection is always closed.
                transaction.Dispose();
                conn.Close();
                conn.Dispose();
            }
            return strReturn;
        }

        /// <summary>
        /// The command is typed dynamic so it accepts the provider command created by the
        /// connection. Null values become DBNull.Value, which ADO.NET needs in order to send a SQL
        /// NULL.
        /// </summary>
        private static void AddParameter(dynamic command, string name, object value)
        {
            var param = command.CreateParameter();
            param.ParameterName = name;
            param.Value = value ?? DBNull.Value;
            command.Parameters.Add(param);
        }
    }
}
