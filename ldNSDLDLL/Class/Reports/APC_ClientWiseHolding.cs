using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The client-wise holding statement as on a holding date, valued at the closing rates of a date:
    /// the table "clientholding", one row per client and ISIN with its Value. Runs on OraConnection, the
    /// caller's session; the message comes back in ClientWiseHolding_ErrorMessage.
    /// </summary>
    public class APC_ClientWiseHolding
    {
        public Database OraConnection { get; set; }

        public string ClientWiseHolding_ErrorMessage { get; set; }

        public DataSet ClientWiseHolding(string LoginName, string Password, string DataString, DateTime HoldingDate, DateTime ClosingRateDate,
                                         bool IsClosingRate, bool EntireClient, string BranchCode, string FromFamilyCode, string ToFamilyCode,
                                         string GroupCode, string UDSClients, string FromName, string ToName, string FromClientCode, string ToClientCode,
                                         int FirmNumber, long SortOrder, string FinancialYear, string FiredFrom, bool IsLedgerBalance, bool NoHolding,
                                         string ReportType, bool IsPrinterFriendly, bool IsBounceEmail, DateTime BounceEmailFromDate, DateTime BounceEmailToDate)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_clientwiseholding");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idholdingdate", DbType.Date, HoldingDate);
            OraConnection.AddInParameter(dbCommand, "idclosingratedate", DbType.Date, ClosingRateDate);
            OraConnection.AddInParameter(dbCommand, "icisclosingrate", DbType.AnsiString, IsClosingRate ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "icentireclient", DbType.AnsiString, EntireClient ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icfromfamilycode", DbType.AnsiString, FromFamilyCode);
            OraConnection.AddInParameter(dbCommand, "ictofamilycode", DbType.AnsiString, ToFamilyCode);
            OraConnection.AddInParameter(dbCommand, "icgroupcode", DbType.AnsiString, GroupCode);
            OraConnection.AddInParameter(dbCommand, "icudsclients", DbType.AnsiString, UDSClients);
            OraConnection.AddInParameter(dbCommand, "icfromclientname", DbType.AnsiString, FromName);
            OraConnection.AddInParameter(dbCommand, "ictoclientname", DbType.AnsiString, ToName);
            OraConnection.AddInParameter(dbCommand, "icfromclientcode", DbType.AnsiString, FromClientCode);
            OraConnection.AddInParameter(dbCommand, "ictoclientcode", DbType.AnsiString, ToClientCode);
            OraConnection.AddInParameter(dbCommand, "insortorder", DbType.Int64, SortOrder);
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            OraConnection.AddInParameter(dbCommand, "icisledgerbalance", DbType.AnsiString, IsLedgerBalance ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "icnoholding", DbType.AnsiString, NoHolding ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "icreporttype", DbType.AnsiString, ReportType);
            OraConnection.AddInParameter(dbCommand, "icisprinterfriendly", DbType.AnsiString, IsPrinterFriendly ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "icisbounceemail", DbType.AnsiString, IsBounceEmail ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "idbounceemailfromdate", DbType.Date, BounceEmailFromDate);
            OraConnection.AddInParameter(dbCommand, "idbounceemailtodate", DbType.Date, BounceEmailToDate);

            string vErrorMessage;
            DataSet ds = OraProcedure.ExecuteDataSet(OraConnection, dbCommand, out vErrorMessage, "clientholding");
            ClientWiseHolding_ErrorMessage = vErrorMessage;
            if (ds != null)
                ds.Tables[0].TableName = "clientholding";
            return ds;
        }
    }
}
