/*
 * A single call on the dpnsdl client-finder procedure through OraConnection. It passes a category
 * number and two Y or N flags and returns the ref cursor as a table, with the message from
 * OraProcedure.ExecuteTable in ErrorMessage.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The clients of a category, or (Negation) of every other category, active ones only if asked.
    /// Runs on OraConnection.
    /// </summary>
    public class APC_ClientQueryFinder
    {
        public Database OraConnection { get; set; }

        public DataTable ClientQueryFinder(string LoginName, string Password, string DataString, int Category, bool Negation, bool ActiveClients,
                                           int FirmNumber, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_clientqueryfinder");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            // Category goes as a number. Negation true sends Y, which inverts it to every other
            // category.
            OraConnection.AddInParameter(dbCommand, "incategory", DbType.Int32, Category);
            OraConnection.AddInParameter(dbCommand, "icnegation", DbType.AnsiString, Negation ? "Y" : "N");
            // ActiveClients true sends Y to limit the result to active clients; false sends N.
            OraConnection.AddInParameter(dbCommand, "icactiveclients", DbType.AnsiString, ActiveClients ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_clientqueryfinder", out ErrorMessage);
        }
    }
}
