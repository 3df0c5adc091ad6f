/*
 * Each method builds its own procedure call in full, without helpers. The rerun sends the firm,
 * bill date, frequency, financial year, the StOnNet flag, a report file name and the output
 * settings. The details call sends only the firm, the bill date and the caller. Each reads one
 * cursor through OraProcedure.ExecuteTable and returns its error text through ErrorMessage, which
 * is passed by ref but overwritten by the call.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Transactions.Bill
{
    /// <summary>
    /// A bill run done again for a bill date, and the bills of that date. Runs on OraConnection, the
    /// caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_ReBillGeneration
    {
        public Database OraConnection { get; set; }

        public DataTable ReBillGeneration(string LoginName, string Password, string DataString, int FirmNumber, DateTime BillDate, int BillFrequency,
                                          string FinancialYear, bool StOnNet, string ReportFileName, string FiredFrom, string ServerOutputPath,
                                          string LocalOutputPath, string DBServerUserName, string DBServerPassword, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_rebillgeneration");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idbilldate", DbType.Date, BillDate);
            OraConnection.AddInParameter(dbCommand, "inbillfrequency", DbType.Int32, BillFrequency);
            OraConnection.AddInParameter(dbCommand, "icfinancialyear", DbType.AnsiString, FinancialYear);
            // Uses the same Y/N mapping as the first bill run, but this call takes no IsBSDA flag,
            // so a rerun sends none.
            OraConnection.AddInParameter(dbCommand, "icstonnet", DbType.AnsiString, StOnNet ? "Y" : "N");
            // ReportFileName goes as icfilename, ahead of icfiredfrom and the output path and
            // server login parameters.
            OraConnection.AddInParameter(dbCommand, "icfilename", DbType.AnsiString, ReportFileName);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            OraConnection.AddInParameter(dbCommand, "icserveroutputpath", DbType.AnsiString, ServerOutputPath);
            OraConnection.AddInParameter(dbCommand, "iclocaloutputpath", DbType.AnsiString, LocalOutputPath);
            OraConnection.AddInParameter(dbCommand, "icdbserverusername", DbType.AnsiString, DBServerUserName);
            OraConnection.AddInParameter(dbCommand, "icdbserverpassword", DbType.AnsiString, DBServerPassword);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_rebillgeneration", out ErrorMessage);
        }

        public DataTable GetReBillGenerationDetails(string LoginName, string Password, string DataString, int FirmNumber, DateTime BillDate,
                                                    string FiredFrom, ref string ErrorMessage)
        {
            // The details call takes no frequency, financial year or flags; it sends only the
            // firm, the bill date and the caller.
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_rebillgenerationdetails");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "idbilldate", DbType.Date, BillDate);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_rebillgenerationdetails", out ErrorMessage);
        }
    }
}
