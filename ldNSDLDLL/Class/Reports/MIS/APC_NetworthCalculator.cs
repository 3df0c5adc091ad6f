/*
 * Calls dpnsdl.sp_networthcalculator with a firm, an as-on date and two amounts, the company's
 * networth and the networth allowed, and returns the rows of its output cursor. The command is
 * built directly on OraConnection, since there is no from/to period to set.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The DP's networth on a date against the networth allowed. Runs on OraConnection, the caller's
    /// session; a failure comes back in the message.
    /// </summary>
    public class APC_NetworthCalculator
    {
        public Database OraConnection { get; set; }

        public DataTable NetworthCalculator(string LoginName, string Password, string DataString, int FirmNumber, DateTime AsOnDate,
                                            decimal NetworthOfCompany, decimal AllowedNetworth, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_networthcalculator");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idasondate", DbType.Date, AsOnDate);
            // Both amounts go as decimals, so a figure like 25000000.50 reaches the procedure
            // without rounding to binary.
            OraConnection.AddInParameter(dbCommand, "innetworthofcompany", DbType.Decimal, NetworthOfCompany);
            OraConnection.AddInParameter(dbCommand, "inallowednetworth", DbType.Decimal, AllowedNetworth);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_networthcalculator", out ErrorMessage);
        }
    }
}
