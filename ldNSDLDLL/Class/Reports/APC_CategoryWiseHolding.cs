/*
 * Runs dpnsdl.sp_categorywiseholding for a firm and returns its cur_out_categorywiseholding cursor
 * as a table, with ErrorMessage set by OraProcedure.ExecuteTable. OraConnection is not declared
 * here, so it comes from the base class Utility.APC_Connection.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The holding of a range of clients by customer category, between two dates. Runs on OraConnection, the caller's
    /// session; a failure comes back in the message.
    /// </summary>
    public class APC_CategoryWiseHolding : Utility.APC_Connection
    {
        public DataTable CategoryWiseHolding(string LoginName, string Password, string DataString, DateTime FromDate, DateTime ToDate, bool CheckValue,
                                             string FromClientCode, string ToClientCode, string UDSClients, string FromName, string ToName,
                                             string FromRtaIsinDrnCode, string ToRtaIsinDrnCode, string Categories, int FirmNumber, string FiredFrom,
                                             out string ErrorMessage)
        {
            // OraCommand.Create types each value from its runtime type. CheckValue is a bool and
            // goes as 'Y' or 'N', the two dates go as dates, FirmNumber goes as Int32, and the
            // strings go as text, with a null string passed as null.
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_categorywiseholding",
                "infirmnumber", FirmNumber, "idfromdate", FromDate, "idtodate", ToDate, "iccheckvalue", CheckValue,
                "icfromclientcode", FromClientCode, "ictoclientcode", ToClientCode, "icudsclients", UDSClients,
                "icfromname", FromName, "ictoname", ToName, "icfromrtaisindrncode", FromRtaIsinDrnCode,
                "ictortaisindrncode", ToRtaIsinDrnCode, "iccategories", Categories, "icfiredfrom", FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_categorywiseholding", out ErrorMessage);
        }
    }
}
