using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The firm's global holding as on a date, valued at the closing rates of another date. Runs on OraConnection,
    /// the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_GlobalHolding
    {
        public Database OraConnection { get; set; }

        public DataTable GlobalHolding(string LoginName, string Password, string DataString, int FirmNumber, DateTime HoldingDate, DateTime ClosingRateDate,
                                       string FinancialYear, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_globalholding",
                "infirmnumber", FirmNumber, "idholdingdate", HoldingDate, "idclosingratedate", ClosingRateDate,
                "icfinancialyear", FinancialYear, "icfiredfrom", FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_globalholding", out ErrorMessage);
        }
    }
}
