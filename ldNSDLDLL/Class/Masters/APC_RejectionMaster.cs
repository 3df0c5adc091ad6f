/*
 * Lists and maintains the firm's rejection reasons through two stored procedures on OraConnection.
 * MasterProcedure.List reads the list, and a change binds code and reason and is run by
 * OraProcedure.ExecuteNonQuery.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The rejection reasons: the list, and a reason added, edited or deleted. Runs on OraConnection.
    /// </summary>
    public class APC_RejectionMaster
    {
        public Database OraConnection { get; set; }

        public DataTable RejectionMaster(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string ErrorMessage)
        {
            return MasterProcedure.List(OraConnection, "dpnsdl.sp_rejectionmaster", FirmNumber, FiredFrom, "cur_out_rejectionmaster", out ErrorMessage);
        }

        public string AddEditDelete(string LoginName, string Password, string DataString, int FirmNumber, string Action, string RejectionCode,
                                    string RejectionReason, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_rejectionmasteraddeditdelete");
            // Action goes as imuact unchecked, so only the procedure decides which values it
            // accepts.
            OraConnection.AddInParameter(dbCommand, "imuact", DbType.AnsiString, Action);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icrejectioncode", DbType.AnsiString, RejectionCode);
            OraConnection.AddInParameter(dbCommand, "icrejectionreason", DbType.AnsiString, RejectionReason);
            // ErrorMessage is always overwritten with the string ExecuteNonQuery returns, and that
            // same string is the return value.
            return ErrorMessage = OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
        }
    }
}
