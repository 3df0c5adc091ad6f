/*
 * Lists the firm's promoter clients and saves or removes one through two stored procedures on
 * OraConnection. The list goes through MasterProcedure.List, and AddEditDelete passes the client's
 * BO id together with a directory and a file name, then runs OraProcedure.ExecuteNonQuery.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The promoter clients and their ISINs: the list, and a promoter saved from the file (in the
    /// database server's directory) that lists its ISINs. Runs on OraConnection.
    /// </summary>
    public class APC_PromotersDefine
    {
        public Database OraConnection { get; set; }

        public DataTable PromotersDefine(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string ErrorMessage)
        {
            return MasterProcedure.List(OraConnection, "dpnsdl.sp_promotersdefine", FirmNumber, FiredFrom, "cur_out_promotersdefine", out ErrorMessage);
        }

        public string AddEditDelete(string LoginName, string Password, string DataString, int FirmNumber, string Action, string ClientBOID,
                                    string FileDirectory, string FileName, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_promotersdefineaddeditdelete");
            // Action goes as imuact and is passed unchecked.
            OraConnection.AddInParameter(dbCommand, "imuact", DbType.AnsiString, Action);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icclientboid", DbType.AnsiString, ClientBOID);
            // Only the directory and file names travel, as text; this method never opens the file
            // or sends its contents, so the file must already be where the procedure looks.
            OraConnection.AddInParameter(dbCommand, "icfiledirectory", DbType.AnsiString, FileDirectory);
            OraConnection.AddInParameter(dbCommand, "icfilename", DbType.AnsiString, FileName);
            return ErrorMessage = OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
        }
    }
}
