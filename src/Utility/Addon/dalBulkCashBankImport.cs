/*
 * Runs one of two Oracle stored procedures that bulk-import cash and bank entries from a named
 * file, and returns the procedure's ORESULT text. A format code picks the procedure. The firm
 * number and file directory always come from the user the DAL was built with. Format 2 also sends
 * the financial year, a series and an action code chosen by the caller.
 */
#region using directives

using System;
using System.Data;
using DataAccessLayer;
using Model.Utility.Addon;
using Model.User;
using Oracle.ManagedDataAccess.Client;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;


#endregion

namespace DataAccessLayer.Utility.Addon
{
    public class dalBulkCashBankImport : DALBase
	{
        public dalBulkCashBankImport(modUsers user)
            : base(user)
        {
        }

        /// <summary>
        /// Only vFormat 1 and 2 build a command. vCbSeries and vEntryType are read only in the
        /// format 2 branch, so format 1 callers can pass anything for them.
        /// </summary>
        public string setBulkCashBankImport(string vFileName, string vCbSeries, int vFormat, string vEntryType)
        {
            string Result = string.Empty;
            DbCommand cmd = null;
            if (vFormat == 1)
            {
                cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_bulkcashbankimport");
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
                // Format 1 always sends action "U", whatever vEntryType holds.
                CurrentDatabase.AddInParameter(cmd, "IUACT", DbType.AnsiString, "U");
                CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "icfiledirectory", DbType.AnsiString, user.DBFileDirectory);
                CurrentDatabase.AddInParameter(cmd, "icfilename", DbType.AnsiString, vFileName);
            }
            else if (vFormat == 2)
            {
                cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Bulkcashbankimport_Format_1");
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
                // Format 2 forwards vEntryType unchanged as the action code and adds the financial
                // year and the series before the file parameters.
                CurrentDatabase.AddInParameter(cmd, "IUACT", DbType.AnsiString, vEntryType);
                CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "icfinancialyear", DbType.AnsiString, user.FinancialYear);
                CurrentDatabase.AddInParameter(cmd, "icrpseries", DbType.AnsiString, vCbSeries);
                CurrentDatabase.AddInParameter(cmd, "icfiledirectory", DbType.AnsiString, user.DBFileDirectory);
                CurrentDatabase.AddInParameter(cmd, "icfilename", DbType.AnsiString, vFileName);
            }
            // The delegate reads the 5000-character ORESULT output parameter back from the
            // command. Whatever Helper.BeginTran returns is stored in Result and trimmed before it
            // is returned.
            Result = Helper.BeginTran(CurrentDatabase, cmd, delegate
            {
                Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
                return Result;
            });
            return Result.Trim();
        }
	}
}
