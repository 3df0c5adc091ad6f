/*
 * Imports a list of ISIN master records into Tblcdslisinmaster in one Oracle transaction,
 * inserting new codes and updating name and status for codes that hit a unique index. Records with
 * a blank ISIN code are filtered out, and the rest are bound as parallel arrays to one PL/SQL
 * block. Any failure rolls back the whole batch and goes to Helper.SendException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Files;
using System.Data;
using Oracle.ManagedDataAccess.Client;
using Model.User;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace DataAccessLayer.Files
{
    public class dalCDSLISINMaster : DALBase
    {
        public dalCDSLISINMaster(modUsers user)
            : base(user)
        {
        }

        public string ImportCDSLISINMaster(List<modCDSLISINMaster> vlistmodCDSLISINMaster)
        {
            int iresult = 0;
            dynamic dbConnection = DBConnection.OraConnection(DBConnection.getConnectionString(user), false);

            dbConnection.Open();

            // The transaction covers every row, so one failing row undoes all earlier inserts and
            // updates.
            dynamic dbTransaction = dbConnection.BeginTransaction();

            try
            {

                dynamic objCommand = dbConnection.CreateCommand();

                objCommand.Transaction = dbTransaction;



                // A null or empty list skips the command and commits an empty transaction.
                if (vlistmodCDSLISINMaster != null && vlistmodCDSLISINMaster.Count > 0)
                {
                    // For each bound row, a unique-index violation on insert becomes an update
                    // keyed by the ISIN code. Any other error is re-raised as application error
                    // -20010 with the original message.
                    objCommand.CommandText =" Begin";
                    objCommand.CommandText += " Insert Into Tblcdslisinmaster";
                    objCommand.CommandText += " (Cisincode, Cisinname, Csecuritystatus, Csecuritystatusdescription)";
                    objCommand.CommandText += " Values";
                    objCommand.CommandText += " (:i_Cisincode, :i_Cisinname, :i_Csecuritystatus, :i_Csecuritystatusdescription);";
                    objCommand.CommandText += " Exception";
                    objCommand.CommandText += " When Dup_Val_On_Index Then";
                    objCommand.CommandText += " Update Tblcdslisinmaster";
                    objCommand.CommandText += " Set Cisinname = :i_Cisinname, Csecuritystatus = :i_Csecuritystatus,";
                    objCommand.CommandText += " Csecuritystatusdescription = :i_Csecuritystatusdescription";
                    objCommand.CommandText += " Where Cisincode = :i_Cisincode;";
                    objCommand.CommandText += " When Others Then";
                    objCommand.CommandText += " Raise_Application_Error(-20010, Sqlerrm);";
                    objCommand.CommandText += " End;";



                    // Array binding runs the block once per element. The count uses the same
                    // non-blank-code filter as every parameter array, so the lengths agree; three
                    // records with one blank code give a count of 2 and two-element arrays.
                    objCommand.ArrayBindCount = vlistmodCDSLISINMaster.Count(x => !String.IsNullOrWhiteSpace(Convert.ToString(x.CISINCODE)));


                    // Each array comes from its own Where pass over the list in the same order, so
                    // element i of every array belongs to the same record.
                    objCommand.Parameters.Add(":i_Cisincode,", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vlistmodCDSLISINMaster.Where(x => !String.IsNullOrWhiteSpace(Convert.ToString(x.CISINCODE))).Select(d => d.CISINCODE).ToArray(), ParameterDirection.Input);

                    objCommand.Parameters.Add(":i_Cisinname,", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vlistmodCDSLISINMaster.Where(x => !String.IsNullOrWhiteSpace(Convert.ToString(x.CISINCODE))).Select(d => d.CISINNAME).ToArray(), ParameterDirection.Input);

                    objCommand.Parameters.Add(":i_Csecuritystatus,", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vlistmodCDSLISINMaster.Where(x => !String.IsNullOrWhiteSpace(Convert.ToString(x.CISINCODE))).Select(d => d.CSECURITYSTATUS).ToArray(), ParameterDirection.Input);

                    objCommand.Parameters.Add(":i_Csecuritystatusdescription", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vlistmodCDSLISINMaster.Where(x => !String.IsNullOrWhiteSpace(Convert.ToString(x.CISINCODE))).Select(d => d.CSECURITYSTATUSDESC).ToArray(), ParameterDirection.Input);

                    iresult = objCommand.ExecuteNonQuery();

                    objCommand.Parameters.Clear();

                    objCommand.CommandText = string.Empty;

                }

                dbTransaction.Commit();

            }
            catch (Exception ex)
            {
                // The exception goes to Helper.SendException instead of being rethrown, so control
                // reaches the return below.
                dbTransaction.Rollback();

                Helper.SendException(ex);
            }
            finally
            {
                dbTransaction.Dispose();
                dbConnection.Dispose();
            }

            return "Imported Successfully";
        }
    }
}
