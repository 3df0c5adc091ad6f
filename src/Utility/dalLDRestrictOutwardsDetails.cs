/*
 * Handles outward restriction data for the LD side. getOutwardDetails pulls the details through
 * the APC_LDLink component, using the current user's firm, data string, login and decrypted
 * password. saveOutwardDetails hands an imported file name to the SP_LDRESTRICTUPDATE stored
 * procedure. The two methods share nothing except the user and database that come through DALBase,
 * and neither calls the other.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model;
using Model.User;
using Model.Utility;
using Model.Helper;

namespace DataAccessLayer.Utility
{
    public class dalLDRestrictOutwardsDetails : DALBase
    {
        public dalLDRestrictOutwardsDetails(modUsers user)
            : base(user)
        { }

        /// <summary>
        /// To Get Outward Details
        /// </summary>
        /// <param name="LDConnectionString"></param>
        /// <returns></returns>
        public DataTable getOutwardDetails(string LDConnectionString)
        {
            DataTable _dataTable = null;
            string Message = string.Empty;
            ldNSDLDLL.Class.Utility.APC_LDLink API = new ldNSDLDLL.Class.Utility.APC_LDLink();
            API.OraConnection = CurrentDatabase;
            API.LDConnectString = LDConnectionString;
            API.SELVOTECFirmNumber = user.FirmNumber;
            API.SELVOTECDataString = user.DataString;
            API.FiredFrom = user.FiredFrom;
            API.SELVOTECUserName = user.LoginName;
            API.SELVOTECPassword = EncryptionUtility.Decrypt(user.Password);
            // Unlike the JV transfer, this call takes no financial year; any error comes back in
            // Message and is passed to SendException when HasError flags it.
            _dataTable = API.LDRestrictOutwardDetails(ref Message);
            if (ExceptionFormating.HasError(Message))
                ExceptionFormating.SendException(Message);

            return _dataTable;
        }

        public string saveOutwardDetails(string filename)
        {
            string result = string.Empty;
            try
            {
                // The file name is passed next to the user's DB file directory and DP id rather
                // than as one combined path.
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_LDRESTRICTUPDATE");

                // The reply buffer is 5000 characters, declared as AnsiString here instead of
                // String.
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.String, "I");
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY", DbType.String, user.DBFileDirectory);
                CurrentDatabase.AddInParameter(cmd, "ICIMPORTFILENAME", DbType.String, filename);
                CurrentDatabase.AddInParameter(cmd, "ICDPID", DbType.String, user.DPID);

                // The callback reads the procedure's text reply from ORESULT. result starts empty
                // and is replaced only by what BeginTran returns, then trimmed on the way out.
                result = Helper.BeginTran(CurrentDatabase, cmd,
                        delegate
                        {
                            result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
                            return result;
                        });
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return result.Trim();
        }

    }
}
