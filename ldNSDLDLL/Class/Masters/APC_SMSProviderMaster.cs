/*
 * Lists the firm's SMS providers and maintains one provider's settings through two stored
 * procedures on OraConnection. The list goes through MasterProcedure.List. AddEditDelete binds the
 * provider number, its link, the caption and value of the user id and of the password, the
 * captions for phone number and text, and the sender and feed id, then runs
 * OraProcedure.ExecuteNonQuery.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The SMS providers: the list, and a provider's link and the captions of its query parameters
    /// added, edited or deleted. Runs on OraConnection.
    /// </summary>
    public class APC_SMSProviderMaster
    {
        public Database OraConnection { get; set; }

        public DataTable SMSProviderMaster(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string ErrorMessage)
        {
            return MasterProcedure.List(OraConnection, "dpnsdl.sp_smsprovidermaster", FirmNumber, FiredFrom, "cur_out_smsprovidermaster", out ErrorMessage);
        }

        public string AddEditDelete(string LoginName, string Password, string DataString, int FirmNumber, string Option, int SMSProvider,
                                    string SMSProviderLink, string SMSUserIDCaption, string SMSUserID, string SMSUserPwdCaption, string SMSUserPwd,
                                    string PhoneNoCaption, string TextCaption, string MessageSender, string FeedID, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_smsprovideraddeditdelete");
            // Option, not Action, carries the mode to imuact, and it is passed unchecked.
            OraConnection.AddInParameter(dbCommand, "imuact", DbType.AnsiString, Option);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "insmsprovider", DbType.Int32, SMSProvider);
            OraConnection.AddInParameter(dbCommand, "icsmsproviderlink", DbType.AnsiString, SMSProviderLink);
            OraConnection.AddInParameter(dbCommand, "icsmsuseridcaption", DbType.AnsiString, SMSUserIDCaption);
            // SMSUserID and SMSUserPwd go as plain AnsiString values like the other fields, and
            // nothing here alters them.
            OraConnection.AddInParameter(dbCommand, "icsmsuserid", DbType.AnsiString, SMSUserID);
            OraConnection.AddInParameter(dbCommand, "icsmsuserpwdcaption", DbType.AnsiString, SMSUserPwdCaption);
            OraConnection.AddInParameter(dbCommand, "icsmsuserpwd", DbType.AnsiString, SMSUserPwd);
            OraConnection.AddInParameter(dbCommand, "icphonenocaption", DbType.AnsiString, PhoneNoCaption);
            OraConnection.AddInParameter(dbCommand, "ictextcaption", DbType.AnsiString, TextCaption);
            OraConnection.AddInParameter(dbCommand, "icmessagesender", DbType.AnsiString, MessageSender);
            OraConnection.AddInParameter(dbCommand, "icfeedid", DbType.AnsiString, FeedID);
            // Of the change methods in these masters, only this one also sends FiredFrom, as
            // icfiredfrom.
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            // The string from ExecuteNonQuery is stored in ErrorMessage and returned.
            return ErrorMessage = OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
        }
    }
}
