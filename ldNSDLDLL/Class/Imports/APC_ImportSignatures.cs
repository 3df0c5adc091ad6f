using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Imports
{
    /// <summary>
    /// Imports the scanned signatures of clients, or of the signatories of corporate clients;
    /// the ones it could not take come back in the table.
    /// </summary>
    public class APC_ImportSignatures
    {
        public Database OraConnection { get; set; }

        public DataTable ImportSignature(string LoginName, string Password, string DataString, string Option, int FirmNumber, bool IsCorporateSignature,
                                         string FiredFrom, string ServerOutputLocation, string ServerDownloadLocation, string DBServerUserName,
                                         string DBServerPassword, out string Result)
        {
            DbCommand dbCommand = ImportProcedure.Command(OraConnection, "dpnsdl.sp_impsignatures", FirmNumber, FiredFrom, ServerOutputLocation,
                                                          ServerDownloadLocation, DBServerUserName, DBServerPassword);
            OraConnection.AddInParameter(dbCommand, "icoption", DbType.AnsiString, Option);
            OraConnection.AddInParameter(dbCommand, "iccorporate", DbType.AnsiString, OraTables.Flag(IsCorporateSignature));
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_signatures", out Result);
        }
    }
}
