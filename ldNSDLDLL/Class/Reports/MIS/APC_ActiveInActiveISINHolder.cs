/*
 * Builds one stored procedure command for the active or inactive ISIN holder report, adds each
 * filter as a typed input parameter, and returns the table that OraProcedure.ExecuteTable
 * produces. Besides the method arguments, the financial year comes from the FinancialYear
 * property. The instance therefore has to be given both OraConnection and FinancialYear before the
 * method is called.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The clients holding ISINs that are active or inactive on a date. Runs on OraConnection, the caller's
    /// session; a failure comes back in the message.
    /// </summary>
    public class APC_ActiveInActiveISINHolder
    {
        /// <summary>
        /// Only the member name reaches the database, through ToString. Renaming a member changes
        /// the text the procedure receives, while reordering the members does not.
        /// </summary>
        public enum ActiveInActive
        {
            Active,
            InActive
        }

        public Database OraConnection { get; set; }
        /// <summary>
        /// Read only at call time; a string property that was never set is null when passed.
        /// </summary>
        public string FinancialYear { get; set; }

        public DataTable ActiveInActiveISINHolder(string LoginName, string Password, string DataString, int FirmNumber, DateTime AsOnDate,
                                                  ActiveInActive HolderType, string BranchCode, string FromFamilyCode, string ToFamilyCode,
                                                  string GroupCode, string UDSClients, string FromName, string ToName, string FromClientCode,
                                                  string ToClientCode, string FiredFrom, ref string ErrorMessage)
        {
            // A null OraConnection throws NullReferenceException here, before any parameter is
            // added.
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_activeinactiveisinholder");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idasondate", DbType.Date, AsOnDate);
            // For example HolderType.InActive is sent as the text InActive, not as the number 1.
            OraConnection.AddInParameter(dbCommand, "icholdertype", DbType.AnsiString, HolderType.ToString());
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icfromfamilycode", DbType.AnsiString, FromFamilyCode);
            OraConnection.AddInParameter(dbCommand, "ictofamilycode", DbType.AnsiString, ToFamilyCode);
            OraConnection.AddInParameter(dbCommand, "icgroupcode", DbType.AnsiString, GroupCode);
            OraConnection.AddInParameter(dbCommand, "icudsclients", DbType.AnsiString, UDSClients);
            OraConnection.AddInParameter(dbCommand, "icfromname", DbType.AnsiString, FromName);
            OraConnection.AddInParameter(dbCommand, "ictoname", DbType.AnsiString, ToName);
            OraConnection.AddInParameter(dbCommand, "icfromclientcode", DbType.AnsiString, FromClientCode);
            OraConnection.AddInParameter(dbCommand, "ictoclientcode", DbType.AnsiString, ToClientCode);
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_activeinactiveisinholder", out ErrorMessage);
        }
    }
}
