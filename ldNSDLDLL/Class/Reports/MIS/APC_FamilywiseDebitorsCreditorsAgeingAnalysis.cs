/*
 * Builds the call to dpnsdl.sp_familywisedebitorscreditorsageing directly on OraConnection rather
 * than through ReportCriteria.PeriodCommand, since the report takes one as-on date instead of a
 * from/to period. Each criterion is one named in-parameter, and the table returned is read from
 * the procedure's output cursor.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The ageing of the debit or credit balances by family. Runs on OraConnection, the caller's session; a
    /// failure comes back in the message.
    /// </summary>
    public class APC_FamilywiseDebitorsCreditorsAgeingAnalysis
    {
        public Database OraConnection { get; set; }

        public DataTable FamilywiseDebitorsCreditorsAgeingAnalysis(string LoginName, string Password, string DataString, int FirmNumber,
                                                                   DateTime AsOnDate, int Days1, int Days2, int Days3, string DrCr,
                                                                   string FinancialYear, string FromCode, string ToCode, string FromFamilyName,
                                                                   string ToFamilyName, string UDSClients, decimal CurrentBalance, string FiredFrom,
                                                                   out string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_familywisedebitorscreditorsageing");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idasondate", DbType.Date, AsOnDate);
            // Days1, Days2 and Days3 are sent as three separate integers, and nothing here checks
            // that they rise: 30, 60, 90 goes through just as 90, 30, 60 would.
            OraConnection.AddInParameter(dbCommand, "indays1", DbType.Int32, Days1);
            OraConnection.AddInParameter(dbCommand, "indays2", DbType.Int32, Days2);
            OraConnection.AddInParameter(dbCommand, "indays3", DbType.Int32, Days3);
            OraConnection.AddInParameter(dbCommand, "icdrcr", DbType.AnsiString, DrCr);
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            OraConnection.AddInParameter(dbCommand, "icfromcode", DbType.AnsiString, FromCode);
            OraConnection.AddInParameter(dbCommand, "ictocode", DbType.AnsiString, ToCode);
            OraConnection.AddInParameter(dbCommand, "icfromfamilyname", DbType.AnsiString, FromFamilyName);
            OraConnection.AddInParameter(dbCommand, "ictofamilyname", DbType.AnsiString, ToFamilyName);
            OraConnection.AddInParameter(dbCommand, "icudsclients", DbType.AnsiString, UDSClients);
            // CurrentBalance is sent as a decimal, so an amount such as 1500.75 keeps its exact
            // digits.
            OraConnection.AddInParameter(dbCommand, "incurrentbalance", DbType.Decimal, CurrentBalance);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            // The cursor name is longer than the procedure's name, so neither can be derived from
            // the other when a report is added or renamed.
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_familywisedebitorscreditorsageinganalysis", out ErrorMessage);
        }
    }
}
