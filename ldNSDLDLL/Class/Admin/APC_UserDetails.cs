using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Admin
{
    /// <summary>
    /// The menu rights of the firm's users. Runs on OraConnection, the caller's session.
    /// </summary>
    public class APC_UserDetails
    {
        public Database OraConnection { get; set; }

        /// <summary>
        /// Operators: the users to list, as the quoted list a SQL IN takes (a','b), or empty for all.
        /// </summary>
        public DataTable UserDetails(string LoginName, string Password, string DataString, int FirmNumber, string Operators, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_userdetails");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icoperators", DbType.AnsiString, Operators);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_userdetails", out ErrorMessage);
        }
    }
}
