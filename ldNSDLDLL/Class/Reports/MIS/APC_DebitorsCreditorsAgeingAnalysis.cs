/*
 * Runs one of two ageing procedures over the clients' balances as on a date.
 * DebitorsCreditorsAgeingAnalysis and DebitorsCreditorsAgeingAnalysisOnBalance take the same
 * arguments. They differ only in the procedure name they pass to the private AgeingAnalysis, which
 * builds the command on OraConnection, adds every criterion and runs the command through
 * OraProcedure.ExecuteTable.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The ageing of the clients' debit or credit balances, by the age of the entries or on the balance
    /// itself. Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_DebitorsCreditorsAgeingAnalysis
    {
        /// <summary>
        /// Shared by both public methods through AgeingAnalysis; it must be assigned before either
        /// method is called.
        /// </summary>
        public Database OraConnection { get; set; }

        /// <summary>
        /// Routes to sp_debitorscreditorsageing; every other criterion goes through AgeingAnalysis
        /// unchanged.
        /// </summary>
        public DataTable DebitorsCreditorsAgeingAnalysis(string LoginName, string Password, string DataString, int FirmNumber, DateTime AsOnDate,
                                                         int Days1, int Days2, int Days3, string DrCr, string FinancialYear, string BranchCode,
                                                         string FromClientCode, string ToClientCode, string UDSClients, decimal CurrentBalance,
                                                         string FiredFrom, bool IsPreviousYear, DateTime HoldingDate, DateTime MarketRateDate,
                                                         out string ErrorMessage)
        {
            return AgeingAnalysis("dpnsdl.sp_debitorscreditorsageing", FirmNumber, AsOnDate, Days1, Days2, Days3, DrCr, FinancialYear, BranchCode,
                                  FromClientCode, ToClientCode, UDSClients, CurrentBalance, FiredFrom, IsPreviousYear, HoldingDate, MarketRateDate,
                                  out ErrorMessage);
        }

        /// <summary>
        /// Takes the same criteria as the method above, but routes them to
        /// sp_debitorscreditorsageingonbalance instead.
        /// </summary>
        public DataTable DebitorsCreditorsAgeingAnalysisOnBalance(string LoginName, string Password, string DataString, int FirmNumber, DateTime AsOnDate,
                                                                  int Days1, int Days2, int Days3, string DrCr, string FinancialYear, string BranchCode,
                                                                  string FromClientCode, string ToClientCode, string UDSClients, decimal CurrentBalance,
                                                                  string FiredFrom, bool IsPreviousYear, DateTime HoldingDate, DateTime MarketRateDate,
                                                                  out string ErrorMessage)
        {
            return AgeingAnalysis("dpnsdl.sp_debitorscreditorsageingonbalance", FirmNumber, AsOnDate, Days1, Days2, Days3, DrCr, FinancialYear, BranchCode,
                                  FromClientCode, ToClientCode, UDSClients, CurrentBalance, FiredFrom, IsPreviousYear, HoldingDate, MarketRateDate,
                                  out ErrorMessage);
        }

        /// <summary>
        /// Adds the parameters in a fixed sequence and converts only IsPreviousYear. The dates go
        /// as DbType.Date, the three day counts as Int32 and the balance as Decimal, all as given.
        /// </summary>
        private DataTable AgeingAnalysis(string vProcedure, int FirmNumber, DateTime AsOnDate, int Days1, int Days2, int Days3, string DrCr,
                                         string FinancialYear, string BranchCode, string FromClientCode, string ToClientCode, string UDSClients,
                                         decimal CurrentBalance, string FiredFrom, bool IsPreviousYear, DateTime HoldingDate, DateTime MarketRateDate,
                                         out string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand(vProcedure);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idasondate", DbType.Date, AsOnDate);
            // The three day counts are passed without any check of their order or sign, so for
            // example 30, 60, 90 and 90, 60, 30 both reach the procedure as written.
            OraConnection.AddInParameter(dbCommand, "indays1", DbType.Int32, Days1);
            OraConnection.AddInParameter(dbCommand, "indays2", DbType.Int32, Days2);
            OraConnection.AddInParameter(dbCommand, "indays3", DbType.Int32, Days3);
            OraConnection.AddInParameter(dbCommand, "icdrcr", DbType.AnsiString, DrCr);
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icfromclientcode", DbType.AnsiString, FromClientCode);
            OraConnection.AddInParameter(dbCommand, "ictoclientcode", DbType.AnsiString, ToClientCode);
            OraConnection.AddInParameter(dbCommand, "icudsclients", DbType.AnsiString, UDSClients);
            // CurrentBalance travels as a decimal; no rounding or scaling is applied here.
            OraConnection.AddInParameter(dbCommand, "incurrentbalance", DbType.Decimal, CurrentBalance);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            // IsPreviousYear becomes a one-character flag: true sends Y, false sends N.
            OraConnection.AddInParameter(dbCommand, "icispreviousyear", DbType.AnsiString, IsPreviousYear ? "Y" : "N");
            // The holding and market rate dates are sent as dates alongside AsOnDate; nothing here
            // ties them to it.
            OraConnection.AddInParameter(dbCommand, "idholdingdate", DbType.Date, HoldingDate);
            OraConnection.AddInParameter(dbCommand, "idmarketratedate", DbType.Date, MarketRateDate);
            // Both procedures are read through this one cursor name, so a change here affects the
            // by-entries and on-balance reports alike.
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_debitorscreditorsageing", out ErrorMessage);
        }
    }
}
