/*
 * Lists and maintains the pledgee accounts a firm ranks by preference, through two stored
 * procedures on OraConnection. The list goes through MasterProcedure.List, and AddEditDelete binds
 * the pledgee's DP id, BO id, name and rank, then runs OraProcedure.ExecuteNonQuery and returns
 * its message.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The pledgee accounts in order of preference: the list, and a pledgee added, edited or deleted.
    /// Runs on OraConnection.
    /// </summary>
    public class APC_PledgeePreference
    {
        public Database OraConnection { get; set; }

        public DataTable PledgeePreference(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string ErrorMessage)
        {
            return MasterProcedure.List(OraConnection, "dpnsdl.sp_pledgeepreference", FirmNumber, FiredFrom, "cur_out_pledgeepreference", out ErrorMessage);
        }

        public string AddEditDelete(string LoginName, string Password, string DataString, int FirmNumber, string Action, string PledgeeDPID,
                                    string PledgeeBOID, string PledgeeBOName, int Preference, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_pledgeepreferenceaddeditdelete");
            // Action goes through unchecked as imuact, and the procedure decides what each value
            // does.
            OraConnection.AddInParameter(dbCommand, "imuact", DbType.AnsiString, Action);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icpledgeedpid", DbType.AnsiString, PledgeeDPID);
            OraConnection.AddInParameter(dbCommand, "icpledgeeboid", DbType.AnsiString, PledgeeBOID);
            OraConnection.AddInParameter(dbCommand, "icpledgeeboname", DbType.AnsiString, PledgeeBOName);
            // Preference is sent as an Int32, so a rank is a whole number; this method keeps no
            // order itself and does not look for duplicate ranks.
            OraConnection.AddInParameter(dbCommand, "inpreference", DbType.Int32, Preference);
            return ErrorMessage = OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
        }
    }
}
