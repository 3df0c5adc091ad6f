/*
 * Deletes a range of cash and bank vouchers with one call to sp_bulkcbdelete and returns the
 * procedure's ORESULT message.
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
	public class dalCashBankEntriesDelete : DALBase
	{
        public dalCashBankEntriesDelete(modUsers user)
            : base(user)
        {
        }

        /// <summary>
        /// The model's CENTRYTYPE is sent as the action code, and NSTARTVOUCHERNO and NENDVOUCHERNO
        /// bound the range as text. The firm number and financial year come from the user, so the
        /// caller never supplies them.
        /// </summary>
        public string deleteCashBankentries(modBulkCashBankEntriesDelete vmodBulkCashBankEntriesDelete)
        {

            string Result = string.Empty;
            DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_bulkcbdelete");
            CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
            CurrentDatabase.AddInParameter(cmd, "IUACT", DbType.AnsiString, vmodBulkCashBankEntriesDelete.CENTRYTYPE);
            CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "ICSTARTJVNO", DbType.AnsiString, vmodBulkCashBankEntriesDelete.NSTARTVOUCHERNO);
            CurrentDatabase.AddInParameter(cmd, "ICENDJVNO", DbType.AnsiString, vmodBulkCashBankEntriesDelete.NENDVOUCHERNO);
            CurrentDatabase.AddInParameter(cmd, "ICFINANCIALYEAR", DbType.AnsiString, user.FinancialYear);

            // The delegate reads ORESULT. The string Helper.BeginTran returns is trimmed and
            // becomes the method's result.
            Result = Helper.BeginTran(CurrentDatabase, cmd, delegate
            {
                Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
                return Result;
            });
            return Result.Trim();
        }
	}
}
