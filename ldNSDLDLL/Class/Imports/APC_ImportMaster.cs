/*
 * Runs dpnsdl.sp_importmaster to load a master file of the kind that Option names, and returns the
 * rows of the cursor cur_out_importmaster with the procedure's message in Result. The command
 * starts from ImportProcedure.Command, which adds the firm, the form, the server locations and the
 * server login. The option, the file's name, source, time and directory, the cheque-inward value
 * and LDConnection are then added by name.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Imports
{
    /// <summary>
    /// Imports a master file (clients, ISINs, cheque inward and the other depository masters) of the kind chosen;
    /// the rows it could not take come back in the table.
    /// </summary>
    public class APC_ImportMaster
    {
        public Database OraConnection { get; set; }

        public DataTable ImportMaster(string LoginName, string Password, string DataString, string Option, string FileName, string SourceFile, string FileTime,
                                      string FileDirectory, string ChequeInward, int FirmNumber, string FiredFrom, string ServerOutputLocation,
                                      string ServerDownloadLocation, string DBServerUserName, string DBServerPassword, string LDConnection, out string Result)
        {
            DbCommand dbCommand = ImportProcedure.Command(OraConnection, "dpnsdl.sp_importmaster", FirmNumber, FiredFrom, ServerOutputLocation,
                                                          ServerDownloadLocation, DBServerUserName, DBServerPassword);
            // Option chooses the kind of master; every kind goes through this one procedure with
            // the same set of parameters, so values that mean nothing to a given kind are still
            // sent.
            OraConnection.AddInParameter(dbCommand, "icoption", DbType.AnsiString, Option);
            OraConnection.AddInParameter(dbCommand, "icfilename", DbType.AnsiString, FileName);
            OraConnection.AddInParameter(dbCommand, "icsrcfile", DbType.AnsiString, SourceFile);
            OraConnection.AddInParameter(dbCommand, "icfiletime", DbType.AnsiString, FileTime);
            OraConnection.AddInParameter(dbCommand, "icfiledirectory", DbType.AnsiString, FileDirectory);
            OraConnection.AddInParameter(dbCommand, "icchequeinward", DbType.AnsiString, ChequeInward);
            OraConnection.AddInParameter(dbCommand, "icldconnection", DbType.AnsiString, LDConnection);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_importmaster", out Result);
        }
    }
}
