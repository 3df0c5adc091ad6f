/*
 * Verifies client accounts through an APC_LDLink object and runs SP_LDCLIENTUPDATE on a named
 * file. getClientAccountVerification fills the link with the LD connection string and firm number
 * from the parameter. It adds the user's firm number, data string, FiredFrom value, login and
 * decrypted password, hands over the current database and returns the DataTable the link produces.
 * Both methods pass error text to ExceptionFormating.SendException when
 * ExceptionFormating.HasError reports an error.
 */
#region using directives

using System;
using System.Data;
using DataAccessLayer;
using Model;
using Model.Utility.Addon;
using Model.User;
using Model.Helper;
using Oracle.ManagedDataAccess.Client;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using ldNSDLDLL.Class;
using ldNSDLDLL.Class.Utility;

#endregion

namespace DataAccessLayer.Utility.Addon
{
	public class dalClientAccountVerification : DALBase
	{
        public dalClientAccountVerification(modUsers user)
            : base(user)
        {
        }

        public DataTable getClientAccountVerification(ClientAccountVerificationParam vClientAccountVerificationParam)
        {
            DataTable payInPayOutdataBatch = null;
            string errMessage = string.Empty;
            APC_LDLink oAPC_LDLink = new APC_LDLink();
            oAPC_LDLink.LDConnectString = vClientAccountVerificationParam.cLDConnectString;
            oAPC_LDLink.LDFirmNumber = vClientAccountVerificationParam.CLDFIRMNUMBER;
            oAPC_LDLink.SELVOTECFirmNumber = user.FirmNumber;
            // The link is given this DAL's CurrentDatabase, so its work runs against the same
            // database object the stored-procedure calls use.
            oAPC_LDLink.OraConnection = CurrentDatabase;
            oAPC_LDLink.SELVOTECDataString = user.DataString;
            oAPC_LDLink.FiredFrom = user.FiredFrom;
            oAPC_LDLink.SELVOTECUserName = user.LoginName;
            // The stored user password is decrypted with EncryptionUtility before it is handed to
            // the link.
            oAPC_LDLink.SELVOTECPassword = Model.Helper.EncryptionUtility.Decrypt(user.Password);
            // ClientACVerify reports problems through errMessage, passed by ref. When HasError
            // finds an error in that text, the text goes to ExceptionFormating.SendException.
            // Otherwise the table is returned as is.
            payInPayOutdataBatch = oAPC_LDLink.ClientACVerify(ref errMessage);
            if (ExceptionFormating.HasError(errMessage))
                ExceptionFormating.SendException(errMessage);

            return payInPayOutdataBatch;
        }

        public string setClientAccountVerification(ClientAccountVerificationParam vClientAccountVerificationParam)
        {
            string Result = string.Empty;
            DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_LDCLIENTUPDATE");
            CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
            CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.AnsiString, "I");
            CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY", DbType.AnsiString, user.DBFileDirectory);
            CurrentDatabase.AddInParameter(cmd, "ICIMPORTFILENAME", DbType.AnsiString, vClientAccountVerificationParam.CFILENAME);
            // ISUPDATEXISTINGLDCODE is sent as "Y" when true and "N" when false.
            CurrentDatabase.AddInParameter(cmd, "ICCHANGECODE", DbType.AnsiString, vClientAccountVerificationParam.ISUPDATEXISTINGLDCODE ? "Y" : "N");

            Result = Helper.BeginTran(CurrentDatabase, cmd, delegate
            {
                Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
                return Result;
            });
            // The ORESULT text is checked with HasError, so an error message from the procedure
            // reaches SendException before the trimmed text is returned.
            if (ExceptionFormating.HasError(Result))
                ExceptionFormating.SendException(Result);

            return Result.Trim();
        }
	}
}
