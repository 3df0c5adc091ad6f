/*
 * Runs dpnsdl.sp_importtransactions on one file and returns the rows of the cursor
 * cur_out_importtransactions, with the procedure's message in Result. The shared firm, form,
 * server location and server login parameters come from ImportProcedure.Command. This method then
 * adds ten more by name: the option and option type, the file's name, source, time and directory,
 * the import format, the pay-out type, the IsSpeede flag and LDConnection.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Imports
{
    /// <summary>
    /// Imports a file of transactions or instructions of the kind and format chosen;
    /// the rows it could not take come back in the table.
    /// </summary>
    public class APC_ImportTransactions
    {
        public Database OraConnection { get; set; }

        public DataTable ImportTransactions(string LoginName, string Password, string DataString, string Option, string ImportOptionType, string FileName,
                                            string SourceFile, string FileTime, string FileDirectory, string ImportFormat, string PayOutType, bool IsSpeede,
                                            int FirmNumber, string FiredFrom, string ServerOutputLocation, string ServerDownloadLocation,
                                            string DBServerUserName, string DBServerPassword, string LDConnection, out string Result)
        {
            DbCommand dbCommand = ImportProcedure.Command(OraConnection, "dpnsdl.sp_importtransactions", FirmNumber, FiredFrom, ServerOutputLocation,
                                                          ServerDownloadLocation, DBServerUserName, DBServerPassword);
            // Option and ImportOptionType are sent as given; every combination goes to the same
            // procedure, so the choice of import is made there and not in this class.
            OraConnection.AddInParameter(dbCommand, "icoption", DbType.AnsiString, Option);
            OraConnection.AddInParameter(dbCommand, "icimportoptiontype", DbType.AnsiString, ImportOptionType);
            OraConnection.AddInParameter(dbCommand, "icfilename", DbType.AnsiString, FileName);
            OraConnection.AddInParameter(dbCommand, "icsrcfile", DbType.AnsiString, SourceFile);
            OraConnection.AddInParameter(dbCommand, "icfiletime", DbType.AnsiString, FileTime);
            OraConnection.AddInParameter(dbCommand, "icfiledirectory", DbType.AnsiString, FileDirectory);
            OraConnection.AddInParameter(dbCommand, "icimportformat", DbType.AnsiString, ImportFormat);
            OraConnection.AddInParameter(dbCommand, "icpayouttype", DbType.AnsiString, PayOutType);
            // IsSpeede goes through OraTables.Flag because the parameter is an AnsiString and not
            // a boolean.
            OraConnection.AddInParameter(dbCommand, "icspeede", DbType.AnsiString, OraTables.Flag(IsSpeede));
            OraConnection.AddInParameter(dbCommand, "icldconnection", DbType.AnsiString, LDConnection);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_importtransactions", out Result);
        }
    }
}
