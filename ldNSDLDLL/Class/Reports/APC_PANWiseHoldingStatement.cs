using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The holding statement of the accounts of the PANs given, for a period. Runs on OraConnection, the caller's
    /// session; a failure comes back in the message.
    /// </summary>
    public class APC_PANWiseHoldingStatement
    {
        public Database OraConnection { get; set; }

        public DataSet PANWiseHoldingStatement(string LoginName, string Password, string DataString, DateTime FromDate, DateTime ToDate,
                                               string PANDetails, int FirmNumber, string FiredFrom, string ReportType, out string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_panwiseholdingstatement",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idtodate", ToDate, "icpandetails", PANDetails,
                "icfiredfrom", FiredFrom, "icreporttype", ReportType);
            return OraProcedure.ExecuteDataSet(OraConnection, dbCommand, out ErrorMessage, "cur_out_panwiseholding");
        }
    }
}
