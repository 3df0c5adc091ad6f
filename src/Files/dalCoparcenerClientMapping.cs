/*
 * Saves a list of coparcener mappings for clients in one Oracle call, running an anonymous PL/SQL
 * block once per list item through array binding. Each run updates the matching row whose status
 * is 'E', or inserts a new row if there is none. All runs share one transaction, which is
 * committed on success and rolled back on any exception. The connection and transaction are
 * disposed either way. The firm number comes from user.FirmNumber rather than from the items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Model.User;
using Model.Files;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Oracle.ManagedDataAccess.Client;

namespace DataAccessLayer.Files
{
    public class dalCoparcenerClientMapping : DALBase
    {
        public dalCoparcenerClientMapping(modUsers oUser)
            : base(oUser)
        {
        }

        /// <summary>
        /// Returns a success message after commit. If an exception is caught, it is passed to
        /// Helper.SendException and vstrRef is returned, which is still empty unless
        /// ExecuteNonQuery had already finished.
        /// </summary>
        public string CoparcenerClientMapping(List<modCoparcenerClientMapping> vmodCoparcenerClientMapping)
        {
            string vstrRef = String.Empty;
            var OraConn = DBConnection.OraConnection(DBConnection.getConnectionString(user), false);
            OraConn.Open();
            // The transaction starts before the try so the catch can roll it back and the finally
            // can dispose it.
            var OraTran = OraConn.BeginTransaction();
            try
            {
                var cmd = (OracleCommand)OraConn.CreateCommand();
                cmd.Transaction = (OracleTransaction)OraTran;
                cmd.CommandText = string.Empty;
                cmd.CommandText = "  Declare ";
                cmd.CommandText += " Begin ";
                cmd.CommandText += " Update Tblclientcoparcenermapping ";
                cmd.CommandText += " Set Cadditiondeletion = :i_Cadditiondeletion, ";
                cmd.CommandText += " Ccoparcenerormembername = :i_Ccoparcenerormembername, Ngender = :i_Ngender, ";
                cmd.CommandText += " Ddateofbirth = to_date(:i_Ddateofbirth,'yyyymmdd'), Crelationwithkarta = :i_Crelationwithkarta, ";
                cmd.CommandText += " Ncoparcenerormember = :i_Ncoparcenerormember ";
                cmd.CommandText += " Where NFIRMNUMBER = :i_Nfirmnumber ";
                cmd.CommandText += " And Cclientboid = :i_Cclientboid ";
                // Only rows with status 'E' are updated. A matching row with any other status is
                // left alone, so Sql%Notfound is true and a second row is inserted.
                cmd.CommandText += " And Cstatusflag = 'E' ";
                cmd.CommandText += " And Ncoparcenermemberid = :i_Ncoparcenermemberid; ";
                // Sql%Notfound refers to the update just above it, so the insert runs only when
                // that update changed no row.
                cmd.CommandText += " If Sql%Notfound Then ";
                cmd.CommandText += " Insert Into Tblclientcoparcenermapping ";
                cmd.CommandText += " (Nfirmnumber, Cclientboid, Cdpinternalreferenceno, Ncoparcenermemberid, ";
                cmd.CommandText += " Cadditiondeletion, Ccoparcenerormembername, Ngender, Ddateofbirth, Crelationwithkarta, ";
                cmd.CommandText += " Ncoparcenerormember, Nbatchno, Cstatusflag) ";
                cmd.CommandText += " Values ( ";
                cmd.CommandText += " :i_Nfirmnumber, ";
                // The client id is bound twice, so it is also stored as Cdpinternalreferenceno.
                cmd.CommandText += " :i_Cclientboid, :i_Cclientboid, :i_Ncoparcenermemberid, ";
                cmd.CommandText += " :i_Cadditiondeletion, :i_Ccoparcenerormembername, :i_Ngender, to_date(:i_Ddateofbirth,'yyyymmdd'), ";
                // New rows get batch number 0 and status 'E', so a later call with the same firm,
                // client and member id updates this row instead of inserting a duplicate.
                cmd.CommandText += " :i_Crelationwithkarta, :i_Ncoparcenerormember, 0, 'E'); ";
                cmd.CommandText += " End If; ";
                cmd.CommandText += " End; ";
                // With binding by name, each repeated :i_ placeholder is filled from one
                // parameter, and the order of the Parameters.Add calls need not match the SQL.
                cmd.BindByName = true;
                // The block runs once per item, and every parameter array must have exactly this
                // length. For example, three items give three runs, and run i uses element i of
                // each array.
                cmd.ArrayBindCount = vmodCoparcenerClientMapping.Count();
                cmd.Parameters.Add(":i_Cadditiondeletion", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vmodCoparcenerClientMapping.Select(d => d.CADDORDEL).ToArray(), ParameterDirection.Input);
                cmd.Parameters.Add(":i_Ccoparcenerormembername", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vmodCoparcenerClientMapping.Select(d => d.CCOPERCENERNAME).ToArray(), ParameterDirection.Input);
                cmd.Parameters.Add(":i_Ngender", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vmodCoparcenerClientMapping.Select(d => d.CGENDER).ToArray(), ParameterDirection.Input);
                // DDOB is sent as text and parsed with 'yyyymmdd', so "19850214" becomes 14
                // February 1985. Any other format raises an error, which rolls back every item.
                cmd.Parameters.Add(":i_Ddateofbirth", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vmodCoparcenerClientMapping.Select(d => d.DDOB).ToArray(), ParameterDirection.Input);
                cmd.Parameters.Add(":i_Crelationwithkarta", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vmodCoparcenerClientMapping.Select(d => d.CRELATIONOFKARTA).ToArray(), ParameterDirection.Input);
                cmd.Parameters.Add(":i_Ncoparcenerormember", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vmodCoparcenerClientMapping.Select(d => d.CWHETHERCORMEM).ToArray(), ParameterDirection.Input);
                cmd.Parameters.Add(":i_Cclientboid", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vmodCoparcenerClientMapping.Select(d => d.CCLIENTID).ToArray(), ParameterDirection.Input);
                cmd.Parameters.Add(":i_Ncoparcenermemberid", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), vmodCoparcenerClientMapping.Select(d => d.CCOPARCENERID).ToArray(), ParameterDirection.Input);
                // The single firm number is repeated once per item, because an array-bound
                // parameter needs as many elements as ArrayBindCount.
                string[] firmNumbers = Enumerable.Repeat(Convert.ToString(user.FirmNumber), vmodCoparcenerClientMapping.Count()).ToArray();
                cmd.Parameters.Add(":i_Nfirmnumber", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), firmNumbers, ParameterDirection.Input);
                vstrRef = Convert.ToString(cmd.ExecuteNonQuery());
                OraTran.Commit();
                return "Records saved succcessfully.";
            }
            catch (Exception ex)
            {
                // The rollback undoes the rows written for every item, including those that ran
                // before the failure.
                OraTran.Rollback();
                Helper.SendException(ex);
            }
            finally
            {
                OraTran.Dispose();
                OraConn.Dispose();
            }
            return vstrRef;
        }
    }
}
