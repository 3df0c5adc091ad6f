/*
 * Lists and maintains, for a firm, the ISINs excluded between a start and an end date, through two
 * stored procedures on OraConnection. The list goes through MasterProcedure.List, and
 * AddEditDelete binds its fields and runs OraProcedure.ExecuteNonQuery, whose message it returns.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The ISINs excluded from the rates for a period: the list, and an exclusion added, edited or
    /// deleted. Runs on OraConnection.
    /// </summary>
    public class APC_ISINRateExclude
    {
        public Database OraConnection { get; set; }

        public DataTable ISINRateExclude(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string ErrorMessage)
        {
            return MasterProcedure.List(OraConnection, "dpnsdl.sp_isinrateexclude", FirmNumber, FiredFrom, "cur_out_isinrateexclude", out ErrorMessage);
        }

        public string AddEditDelete(string LoginName, string Password, string DataString, int FirmNumber, string Status, int TranNo,
                                    string ISINCode, DateTime StartDate, DateTime EndDate, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_isinrateexcludeaddeditdelete");
            // Status, not a separate action argument, is what goes to the procedure as imuact, and
            // it is passed unchecked.
            OraConnection.AddInParameter(dbCommand, "imuact", DbType.AnsiString, Status);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "intranno", DbType.Int32, TranNo);
            OraConnection.AddInParameter(dbCommand, "icisincode", DbType.AnsiString, ISINCode);
            // Unlike the text dates of the holiday and voucher masters, StartDate and EndDate go
            // as DateTime values typed DbType.Date.
            OraConnection.AddInParameter(dbCommand, "idstartdate", DbType.Date, StartDate);
            OraConnection.AddInParameter(dbCommand, "idenddate", DbType.Date, EndDate);
            return ErrorMessage = OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
        }
    }
}
