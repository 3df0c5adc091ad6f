using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The slip book inventory of a period: the books taken in and issued each day.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ChequeBookInventoryMaintenance
    {
        public Database OraConnection { get; set; }

        public DataTable ChequeBookInventoryMaintenance(string LoginName, string Password, string DataString, int FirmNumber,
                                                        DateTime FromDate, DateTime ToDate, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_chequebookinventorymaintenance");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_chequebookinventorymaintenance", out ErrorMessage);
        }
    }
}
