/*
 * Sends a client-modification verify/reject file to the dpnsdl.sp_verifyclmodification stored
 * procedure and returns the procedure's text result. The caller supplies the file name. The firm
 * number and the server directory come from the logged-in user.
 */
using Model.Masters.SetupAccounts.BoAccounts;
using Model.User;
using ldNSDLDLL.Class.Masters;
using Model.Helper;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System;

namespace DataAccessLayer.Masters.SetupAcccounts.BoAccounts
{
    public class dalClientModifyVerifyReject : DALBase
    {
        public dalClientModifyVerifyReject(modUsers user)
            : base(user)
        { }

        public string SaveBoModifyVerifyReject(string _FileName)
        {
            string result = string.Empty;

            DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_verifyclmodification");
            CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
            // The action value imuact is always sent as an empty string here.
            CurrentDatabase.AddInParameter(cmd, "imuact", DbType.AnsiString, string.Empty);
            CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "icfilename", DbType.AnsiString, _FileName);
            CurrentDatabase.AddInParameter(cmd, "icdirectory", DbType.AnsiString, user.DBFileDirectory);

            // The callback reads the Oresult output parameter, which is declared with room for
            // 5000 characters, as text. Whatever Helper.BeginTran returns becomes this method's
            // result.
            result = Helper.BeginTran(CurrentDatabase, cmd, () =>
            {
                result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                return result;
            });

            return result;

        }
    }
}
