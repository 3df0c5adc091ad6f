using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Utility
{
    /// <summary>
    /// The link to the LD back office: the client, POA, demat and outward details of this firm compared
    /// with LD's, and the balances to transfer to it. Runs on OraConnection, the caller's session; the
    /// SELVOTEC login, password and data string name that session. Each procedure reaches LD through
    /// LDConnectString for LDFirmNumber. A failure comes back in the message.
    /// </summary>
    public class APC_LDLink
    {
        public Database OraConnection { get; set; }

        public string LDConnectString { get; set; }

        public string LDFirmNumber { get; set; }

        public int SELVOTECFirmNumber { get; set; }

        public string SELVOTECUserName { get; set; }

        public string SELVOTECPassword { get; set; }

        public string SELVOTECDataString { get; set; }

        public string FiredFrom { get; set; }

        /// <summary>
        /// The firms kept in the LD database.
        /// </summary>
        public DataTable LDFirmnumbersList(ref string ErrorMessage)
        {
            return OraProcedure.ExecuteTable(OraConnection, LinkCommand("dpnsdl.sp_ldfirmnumberslist"), "cur_out_ldfirmnumberslist", out ErrorMessage);
        }

        public DataTable ClientACVerify(ref string ErrorMessage)
        {
            return OraProcedure.ExecuteTable(OraConnection, LinkCommand("dpnsdl.sp_ldclientacverify"), "cur_out_ldclientacverify", out ErrorMessage);
        }

        public DataTable ClientSpicePOAVerify(ref string ErrorMessage)
        {
            return OraProcedure.ExecuteTable(OraConnection, LinkCommand("dpnsdl.sp_ldclientspicepoaverify"), "cur_out_ldclientspicepoaverify", out ErrorMessage);
        }

        public DataTable LDDematEntriesUpdate(DateTime FromDate, DateTime ToDate, ref string ErrorMessage)
        {
            DbCommand dbCommand = LinkCommand("dpnsdl.sp_lddematentriesupdate");
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_lddematentriesupdate", out ErrorMessage);
        }

        /// <summary>
        /// DeleteOption: OFF for off-market entries, INT for inter-depository ones.
        /// </summary>
        public DataTable LDDematEntriesDelete(DateTime FromDate, DateTime ToDate, string DeleteOption, ref string ErrorMessage)
        {
            DbCommand dbCommand = LinkCommand("dpnsdl.sp_lddematentriesdelete");
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            OraConnection.AddInParameter(dbCommand, "icoption", DbType.AnsiString, DeleteOption);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_lddematentriesdelete", out ErrorMessage);
        }

        public DataSet FinancialTransfertoLD(string FinancialYear, ref string ErrorMessage)
        {
            DbCommand dbCommand = LinkCommand("dpnsdl.sp_ldfinancialtransfer");
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            return OraProcedure.ExecuteDataSet(OraConnection, dbCommand, out ErrorMessage, "cur_out_ldfinancialtransfer");
        }

        public DataTable LDRestrictOutwardDetails(ref string ErrorMessage)
        {
            return OraProcedure.ExecuteTable(OraConnection, LinkCommand("dpnsdl.sp_ldrestrictoutward"), "cur_out_ldrestrictoutward", out ErrorMessage);
        }

        public DataTable PANCrossVerification(ref string ErrorMessage)
        {
            return OraProcedure.ExecuteTable(OraConnection, LinkCommand("dpnsdl.sp_ldpanverify"), "cur_out_ldpanverify", out ErrorMessage);
        }

        public DataTable POACrossVerification(DateTime FromDate, DateTime ToDate, ref string ErrorMessage)
        {
            DbCommand dbCommand = LinkCommand("dpnsdl.sp_ldpoaverify");
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_ldpoaverify", out ErrorMessage);
        }

        /// <summary>
        /// The procedure's command with what every LD procedure takes: this firm, the LD link and the caller.
        /// </summary>
        private DbCommand LinkCommand(string vProcedureName)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand(vProcedureName);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, SELVOTECFirmNumber);
            OraConnection.AddInParameter(dbCommand, "icldconnectstring", DbType.AnsiString, LDConnectString);
            OraConnection.AddInParameter(dbCommand, "icldfirmnumber", DbType.AnsiString, LDFirmNumber);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return dbCommand;
        }
    }
}
