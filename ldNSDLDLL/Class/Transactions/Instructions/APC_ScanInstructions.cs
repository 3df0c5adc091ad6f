/*
 * Both methods cast OraConnection to Database before any try block, so a value of another type
 * throws InvalidCastException to the caller. ScanInstructions is a single period query read from
 * one cursor. Save opens a connection of its own and stops at the first row whose message fails
 * the check, so later rows are never sent.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Transactions.Instructions
{
    /// <summary>
    /// The instructions of a period whose slips are to be scanned, and the save of the scanned slips:
    /// each row goes to the procedure with its columns as parameters, all in one transaction, which is
    /// committed only if every row's message reports success (95 to 99). Runs on OraConnection (the
    /// caller's Database, handed in as an object); a failure comes back in the message.
    /// </summary>
    public class APC_ScanInstructions
    {
        public object OraConnection { get; set; }

        public DataTable ScanInstructions(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                          string SlipBookTag, string ClientBoid, long SerialNo, string FiredFrom, ref string ErrorMessage)
        {
            Database vDatabase = (Database)OraConnection;
            DbCommand dbCommand = vDatabase.GetStoredProcCommand("dpnsdl.sp_scaninstructions");
            vDatabase.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            vDatabase.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            vDatabase.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            vDatabase.AddInParameter(dbCommand, "icslipbooktag", DbType.AnsiString, SlipBookTag);
            vDatabase.AddInParameter(dbCommand, "icclientboid", DbType.AnsiString, ClientBoid);
            vDatabase.AddInParameter(dbCommand, "inserialno", DbType.Int64, SerialNo);
            vDatabase.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(vDatabase, dbCommand, "cur_out_scaninstructions", out ErrorMessage);
        }

        public bool Save(string LoginName, string Password, string DataString, int FirmNumber, DataTable Instructions, string FiredFrom, ref string ErrorMessage)
        {
            Database vDatabase = (Database)OraConnection;
            try
            {
                using (DbConnection vConnection = vDatabase.CreateConnection())
                {
                    vConnection.Open();
                    // Every row's call runs on this transaction. The using block disposes the
                    // connection on every exit, including the early return after a rollback.
                    DbTransaction vTransaction = vConnection.BeginTransaction();
                    foreach (DataRow vRow in Instructions.Rows)
                    {
                        // Each row gets a fresh command, so the column parameters of one row never
                        // carry over to the next.
                        DbCommand dbCommand = vDatabase.GetStoredProcCommand("dpnsdl.sp_scaninstructionssave");
                        vDatabase.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
                        foreach (DataColumn vColumn in Instructions.Columns)
                        {
                            DbParameter vParameter = dbCommand.CreateParameter();
                            // The parameter name is "i" plus the lowercased column name, so the
                            // table's columns must be named to match the procedure: a column
                            // CSlipNo becomes icslipno. Every column is sent, in table order.
                            vParameter.ParameterName = "i" + vColumn.ColumnName.ToLower();
                            vParameter.Value = vRow[vColumn];
                            dbCommand.Parameters.Add(vParameter);
                        }
                        vDatabase.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
                        vDatabase.AddOutParameter(dbCommand, OraProcedure.ResultParameter, DbType.AnsiString, 5000);
                        vDatabase.ExecuteNonQuery(dbCommand, vTransaction);
                        // Convert.ToString turns a DBNull result into an empty string, which fails
                        // the check below and rolls the transaction back.
                        ErrorMessage = Convert.ToString(vDatabase.GetParameterValue(dbCommand, OraProcedure.ResultParameter)).Trim();
                        // Only the leading two characters are tested: "97 Saved" passes, while "9"
                        // or "12 Invalid" rolls back and returns false with that text in
                        // ErrorMessage.
                        if (!(ErrorMessage.StartsWith("95") || ErrorMessage.StartsWith("96") || ErrorMessage.StartsWith("97") || ErrorMessage.StartsWith("98") || ErrorMessage.StartsWith("99")))
                        {
                            vTransaction.Rollback();
                            return false;
                        }
                    }
                    // Reached only when every row passed, including when the table has no rows.
                    // ErrorMessage then holds the last row's message, or is left unchanged if
                    // there were no rows.
                    vTransaction.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                // An exception while connecting or executing returns its message and false, and
                // the commit is never reached.
                ErrorMessage = ex.Message;
                return false;
            }
        }
    }
}
