/*
 * Both bill runs share one command layout. GetBillCommand creates the call with the firm, bill
 * date, frequency, financial year and two Y/N flags. The public method may add its own key, and
 * AddOutput then appends the caller, the output paths and the database server login. Both methods
 * read one cursor through OraProcedure.ExecuteTable. The helpers use OraConnection directly, so it
 * must be set before either public method is called.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Transactions.Bill
{
    /// <summary>
    /// The bill run of a bill date and frequency, and the obligation bill of a client, with their
    /// output files written to the server path. Runs on OraConnection, the caller's session; a failure
    /// comes back in the message.
    /// </summary>
    public class APC_BillGeneration
    {
        public Database OraConnection { get; set; }

        public DataTable BillGeneration(string LoginName, string Password, string DataString, int FirmNumber, DateTime BillDate, int BillFrequency,
                                        string FinancialYear, bool StOnNet, bool IsBSDA, string FiredFrom, string ServerOutputPath, string LocalOutputPath,
                                        string DBServerUserName, string DBServerPassword, out string ErrorMessage)
        {
            DbCommand dbCommand = GetBillCommand("dpnsdl.sp_billgeneration", FirmNumber, BillDate, BillFrequency, FinancialYear, StOnNet, IsBSDA);
            AddOutput(dbCommand, FiredFrom, ServerOutputPath, LocalOutputPath, DBServerUserName, DBServerPassword);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_billgeneration", out ErrorMessage);
        }

        public DataTable ObligatedBill(string LoginName, string Password, string DataString, int FirmNumber, DateTime BillDate, int BillFrequency,
                                       string FinancialYear, bool StOnNet, bool IsBSDA, string ClientBoid, string FiredFrom, string ServerOutputPath,
                                       string LocalOutputPath, string DBServerUserName, string DBServerPassword, out string ErrorMessage)
        {
            DbCommand dbCommand = GetBillCommand("dpnsdl.sp_obligatedbill", FirmNumber, BillDate, BillFrequency, FinancialYear, StOnNet, IsBSDA);
            // The obligation bill adds the client's BOID between the shared bill parameters and
            // the output ones. Of the two methods, only this one narrows the run to one client.
            OraConnection.AddInParameter(dbCommand, "icclientboid", DbType.AnsiString, ClientBoid);
            AddOutput(dbCommand, FiredFrom, ServerOutputPath, LocalOutputPath, DBServerUserName, DBServerPassword);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_obligatedbill", out ErrorMessage);
        }

        /// <summary>
        /// Creates the command and adds the parameters common to both runs. It must be called
        /// first, since AddOutput only appends to a command that already exists.
        /// </summary>
        private DbCommand GetBillCommand(string vProcedureName, int FirmNumber, DateTime BillDate, int BillFrequency, string FinancialYear, bool StOnNet, bool IsBSDA)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand(vProcedureName);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idbilldate", DbType.Date, BillDate);
            OraConnection.AddInParameter(dbCommand, "inbillfrequency", DbType.Int32, BillFrequency);
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            // Each bool goes as one character of text: true gives "Y" and false gives "N". For
            // example, StOnNet = true and IsBSDA = false send icstonnet "Y" and icisbsda "N".
            OraConnection.AddInParameter(dbCommand, "icstonnet", DbType.AnsiString, StOnNet ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "icisbsda", DbType.AnsiString, IsBSDA ? "Y" : "N");
            return dbCommand;
        }

        /// <summary>
        /// Appends the output locations and the database server credentials after any
        /// procedure-specific parameters; every value is passed through as given.
        /// </summary>
        private void AddOutput(DbCommand dbCommand, string FiredFrom, string ServerOutputPath, string LocalOutputPath, string DBServerUserName, string DBServerPassword)
        {
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            OraConnection.AddInParameter(dbCommand, "icserveroutputpath", DbType.AnsiString, ServerOutputPath);
            OraConnection.AddInParameter(dbCommand, "iclocaloutputpath", DbType.AnsiString, LocalOutputPath);
            OraConnection.AddInParameter(dbCommand, "icdbserverusername", DbType.AnsiString, DBServerUserName);
            OraConnection.AddInParameter(dbCommand, "icdbserverpassword", DbType.AnsiString, DBServerPassword);
        }
    }
}
