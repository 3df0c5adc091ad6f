/*
 * Lists and maintains the firm's client groups through two stored procedures on OraConnection. The
 * list is read into a DataTable by MasterProcedure.List, and a change is run by
 * OraProcedure.ExecuteNonQuery once its fields are bound. The two calls are independent and share
 * only OraConnection.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The client groups of the firm: the list, and a group added, edited or deleted. Runs on OraConnection.
    /// </summary>
    public class APC_GroupMaster
    {
        public Database OraConnection { get; set; }

        public DataTable GroupMaster(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string ErrorMessage)
        {
            return MasterProcedure.List(OraConnection, "dpnsdl.sp_groupmaster", FirmNumber, FiredFrom, "cur_out_groupmaster", out ErrorMessage);
        }

        public string AddEditDelete(string LoginName, string Password, string DataString, int FirmNumber, string Action, string GroupCode,
                                    string GroupName, string Remarks, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_groupmasteraddeditdelete");
            // Action goes through unchecked as imuact, and each name and DbType below must agree
            // with the procedure's own argument.
            OraConnection.AddInParameter(dbCommand, "imuact", DbType.AnsiString, Action);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icgroupcode", DbType.AnsiString, GroupCode);
            OraConnection.AddInParameter(dbCommand, "icgroupname", DbType.AnsiString, GroupName);
            OraConnection.AddInParameter(dbCommand, "icremarks", DbType.AnsiString, Remarks);
            // The one assignment both fills ErrorMessage and returns the same string, so the
            // caller gets it either way.
            return ErrorMessage = OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
        }
    }
}
