using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The statement of a bank account for a period. Runs on OraConnection, the caller's session; a failure comes
    /// back in the message.
    /// </summary>
    public class APC_BankStatement
    {
        public Database OraConnection { get; set; }

        public DataTable BankStatement(string LoginName, string Password, string DataString, int FirmNumber, DateTime StartDate, DateTime EndDate,
                                       string AccountCode, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_bankstatement",
                "infirmnumber", FirmNumber, "idstartdate", StartDate, "idenddate", EndDate,
                "icaccountcode", AccountCode, "icfiredfrom", FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_bankstatement", out ErrorMessage);
        }
    }
}
