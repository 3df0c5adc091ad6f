/*
 * Builds the dpnsdl.sp_clientinformation call for one client BOID, turning each of the eight
 * section switches into a flag parameter. It runs the call on the OraConnection inherited from
 * APC_Connection and returns the resulting tables, named Client through Remat. The message is not
 * returned through a parameter but stored on ClientInformation_ErrorMessage, so a caller reads it
 * right after the call, before another call replaces it.
 */
using System.Data;
using System.Data.Common;
using ldNSDLDLL.Class.Utility;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// Everything the back office holds on one client: its record and, as asked, its holding, transactions,
    /// ledger balance, instructions, fees, signature, demats and remats, one table each.
    /// The message comes back in ClientInformation_ErrorMessage.
    /// </summary>
    public class APC_ClientInformation : APC_Connection
    {
        /// <summary>
        /// Holds the message of the most recent ClientInformation call; only that method sets it,
        /// and it is null until the first call.
        /// </summary>
        public string ClientInformation_ErrorMessage { get; private set; }

        public DataSet ClientInformation(string LoginName, string Password, string DataString, string ClientBOID, bool IsHolding, bool IsTransaction,
                                         bool IsLedgerBalance, bool IsInstruction, bool IsFees, bool IsSignature, bool IsDemat, bool IsRemat,
                                         int FirmNumber, string FinancialYear, string FiredFrom)
        {
            // Parameters are added one by one, each with an explicit DbType: Int32 for the firm
            // and AnsiString for every text and flag value.
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_clientinformation");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icclientboid", DbType.AnsiString, ClientBOID);
            // Each bool switch is sent as the text OraTables.Flag makes from it, not as a bool, so
            // all eight switches reach the procedure as strings.
            OraConnection.AddInParameter(dbCommand, "icholding", DbType.AnsiString, OraTables.Flag(IsHolding));
            OraConnection.AddInParameter(dbCommand, "ictransaction", DbType.AnsiString, OraTables.Flag(IsTransaction));
            OraConnection.AddInParameter(dbCommand, "icledgerbalance", DbType.AnsiString, OraTables.Flag(IsLedgerBalance));
            OraConnection.AddInParameter(dbCommand, "icinstruction", DbType.AnsiString, OraTables.Flag(IsInstruction));
            OraConnection.AddInParameter(dbCommand, "icfees", DbType.AnsiString, OraTables.Flag(IsFees));
            OraConnection.AddInParameter(dbCommand, "icsignature", DbType.AnsiString, OraTables.Flag(IsSignature));
            OraConnection.AddInParameter(dbCommand, "icdemat", DbType.AnsiString, OraTables.Flag(IsDemat));
            OraConnection.AddInParameter(dbCommand, "icremat", DbType.AnsiString, OraTables.Flag(IsRemat));
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            string vMessage;
            // Nine table names are passed: Client for the record, then one for each of the eight
            // switches, in the same order as the flags above.
            DataSet ds = OraTables.ExecuteDataSet(OraConnection, dbCommand, out vMessage, "Client", "Holding", "Transaction", "LedgerBalance",
                                                  "Instruction", "Fees", "Signature", "Demat", "Remat");
            ClientInformation_ErrorMessage = vMessage;
            return ds;
        }
    }
}
