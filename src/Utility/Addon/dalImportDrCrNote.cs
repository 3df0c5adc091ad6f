/*
 * Runs the firm's voucher import and delete stored procedures and returns each procedure's ORESULT
 * message, trimmed. The two import methods send the same parameters to different procedures: the
 * action from CDOCUMENT, firm number, the user's database file directory, the input file name, the
 * output report file name and the financial year. The delete method sends action "D" with a start
 * and end voucher number instead of files. All three read ORESULT inside the callback given to
 * Helper.BeginTran.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Transactions;
using System.Data.SqlClient;

using Model;
using Model.MainReports;
using Model.Utility;
using Model.Utility.Addon;
using Model.User;
using Model.Helper;

using Microsoft.Practices.EnterpriseLibrary.Data;


namespace DataAccessLayer.Utility.Addon
{
    public class dalImportDrCrNote : DALBase
    {
        public dalImportDrCrNote(Model.User.modUsers user)
            : base(user)
        {
        }

        #region Methods for Save and Modify
        /// <summary>
        /// Sends the import to dpnsdl.SP_CreditNoteIMPORT. The file is named by directory and file
        /// name, so it must already sit in user.DBFileDirectory where the procedure can read it.
        /// </summary>
        public string setImportDrCrNote(Model.Utility.Addon.ImportDrCrNoteParam vImportDrCrNoteParam)
        {
            string Result = string.Empty;

            var cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_CreditNoteIMPORT");

            CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);

            CurrentDatabase.AddInParameter(cmd, "IUACT", DbType.AnsiString, vImportDrCrNoteParam.CDOCUMENT);
            CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY", DbType.AnsiString, user.DBFileDirectory);
            CurrentDatabase.AddInParameter(cmd, "ICFILENAME", DbType.AnsiString, vImportDrCrNoteParam.CFILENAME);
            CurrentDatabase.AddInParameter(cmd, "ICOUTFILE", DbType.AnsiString, vImportDrCrNoteParam.ReportFileName);
            CurrentDatabase.AddInParameter(cmd, "ICFINANCIALYEAR", DbType.AnsiString, user.FinancialYear);

            // The callback reads ORESULT, and BeginTran's returned string becomes Result.
            Result = Helper.BeginTran(CurrentDatabase, cmd, () => 
            {
                Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
                return Result;
            });

            return Result.Trim();
        }

        /// <summary>
        /// Same parameters as setImportDrCrNote, but calls dpnsdl.sp_bulkjvimport.
        /// </summary>
        public string setBulkJVImport(Model.Utility.Addon.ImportDrCrNoteParam vImportDrCrNoteParam)
        {
            string Result = string.Empty;

            var cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_bulkjvimport");

            CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);

            CurrentDatabase.AddInParameter(cmd, "IUACT", DbType.AnsiString, vImportDrCrNoteParam.CDOCUMENT);
            CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY", DbType.AnsiString, user.DBFileDirectory);
            CurrentDatabase.AddInParameter(cmd, "ICFILENAME", DbType.AnsiString, vImportDrCrNoteParam.CFILENAME);
            CurrentDatabase.AddInParameter(cmd, "ICOUTFILE", DbType.AnsiString, vImportDrCrNoteParam.ReportFileName);
            CurrentDatabase.AddInParameter(cmd, "ICFINANCIALYEAR", DbType.AnsiString, user.FinancialYear);

            Result = Helper.BeginTran(CurrentDatabase, cmd, () => 
            {
                Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
                return Result;
            });

            return Result.Trim();
        } 

        /// <summary>
        /// Deletes the vouchers from NSTARTVOUCHERNO to NENDVOUCHERNO in the user's financial year.
        /// The action is always the literal "D".
        /// </summary>
        public string setBulkJVDelete(Model.Utility.Addon.ImportDrCrNoteParam vImportDrCrNoteParam)
        {
            string Result = string.Empty;
            try
            {
                var cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_bulkjvdelete");

                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "IUACT", DbType.AnsiString, "D");
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
                // Voucher numbers are sent as AnsiString parameters.
                CurrentDatabase.AddInParameter(cmd, "ICSTARTJVNO", DbType.AnsiString, vImportDrCrNoteParam.NSTARTVOUCHERNO);
                CurrentDatabase.AddInParameter(cmd, "ICENDJVNO", DbType.AnsiString, vImportDrCrNoteParam.NENDVOUCHERNO);
                CurrentDatabase.AddInParameter(cmd, "ICFINANCIALYEAR", DbType.AnsiString, user.FinancialYear);

                Result = Helper.BeginTran(CurrentDatabase, cmd, () => 
                {
                    Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
                    return Result;
                }); 
            }
            catch (Exception rthrow) { Helper.SendException(rthrow); }
            // If any step throws, the exception goes to Helper.SendException. Result then keeps
            // string.Empty, so the method returns an empty string.
            return Result.Trim();
        }
        #endregion
    }
}
