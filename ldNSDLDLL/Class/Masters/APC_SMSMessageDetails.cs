/*
 * Lists and maintains the SMS text of each output type through two stored procedures on
 * OraConnection. The list is read by MasterProcedure.List, and a change is run by
 * OraProcedure.ExecuteNonQuery.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The SMS texts of each output type: the list, and a text added, edited or deleted. Runs on OraConnection.
    /// </summary>
    public class APC_SMSMessageDetails
    {
        public Database OraConnection { get; set; }

        public DataTable SMSMessageDetails(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string ErrorMessage)
        {
            return MasterProcedure.List(OraConnection, "dpnsdl.sp_smsmessagedetails", FirmNumber, FiredFrom, "cur_out_smsmessagedetails", out ErrorMessage);
        }

        public string AddEditDelete(string LoginName, string Password, string DataString, int FirmNumber, string Action, int SMSOutputType,
                                    string SMSMessage, ref string ErrorMessage)
        {
            // The change runs sp_smsmessageaddeditdelete, whose name drops the details part of the
            // list procedure's name, sp_smsmessagedetails.
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_smsmessageaddeditdelete");
            OraConnection.AddInParameter(dbCommand, "imuact", DbType.AnsiString, Action);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            // SMSOutputType goes as an Int32 and the message as text, while Action goes as imuact
            // without any check.
            OraConnection.AddInParameter(dbCommand, "insmsoutputtype", DbType.Int32, SMSOutputType);
            OraConnection.AddInParameter(dbCommand, "icsmsmessage", DbType.AnsiString, SMSMessage);
            return ErrorMessage = OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
        }
    }
}
