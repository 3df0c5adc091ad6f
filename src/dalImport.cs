/*
 * Runs the data-import steps for the logged-in user's firm and reads back import history and
 * lookup data. The Insert methods each build an import component for the file type, point its
 * OraConnection at this layer's CurrentDatabase, and pass it the user's login, decrypted password,
 * firm number, directories and server details along with fields from the modImportFiles. Those
 * components return a DataTable plus a status message whose first two characters are a status
 * prefix. The raw message goes to ExceptionFormating to detect and report errors, and callers get
 * the message text after the prefix. The remaining methods run stored procedures or SELECT
 * statements directly through CurrentDatabase.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Model;
using Model.Helper;
using Model.User;
using Model.Files;
using System.Data.Common;
using ldNSDLDLL.Class.Imports;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace DataAccessLayer
{
    /// <summary>
    /// Summary description for dalImport
    /// </summary>
    public sealed partial class dalImport : DALBase
    {
        /// <summary>
        /// dalImport class Constructor
        /// </summary>
        public dalImport(modUsers oUser)
            : base(oUser)
        { }

        /// <summary>
        /// Insert to tblimportmaster
        /// </summary>
        public DataTable InsertImportMaster(modImportFiles oImportFile,string LDConnection, out string Result)
        {
            DataTable dtResult = null;
            string vResult = string.Empty;
            // Result is an out parameter, so it must be assigned on every path; it is replaced
            // with the component's message once the import call returns.
            Result = string.Empty;
            // For Client POA Mapping Bulk Upload 
            if (oImportFile.FileType == modTypes.ImportTypes.ImportClientPOAMapping)
            {
                // A client POA mapping upload goes to its own component with a shorter argument
                // list (DPID but no option, source file or cheque flag); every other file type
                // goes through the general import-master path below.
                APC_ImportClientPOAMapping oBlueFin = new APC_ImportClientPOAMapping();
                oBlueFin.OraConnection  = this.CurrentDatabase;
                // The file time is formatted as "dd/MM/yyyy hh:mm:ss:tt", a 12-hour clock with the
                // AM/PM designator after the last colon, so 14:05:09 is sent as 02:05:09:PM;
                // without tt, morning and afternoon times would be indistinguishable. The file
                // name is passed twice here, once as the file and once after the database file
                // directory.
                dtResult = oBlueFin.ClientPOAMapping(user.LoginName, EncryptionUtility.Decrypt(user.Password),
                                                        user.DataString, user.FirmNumber,
                                                        oImportFile.DPID,
                                                        oImportFile.icfilename, string.Format("{0:dd/MM/yyyy hh:mm:ss:tt}", (oImportFile.icfiletime)),
                                                        user.DBFileDirectory, oImportFile.icfilename,
                                                        oImportFile.iServerOutPutLocation,
                                                        oImportFile.iServerDownloadLocation,
                                                        user.FiredFrom, user.DBServerUserName, user.DBServerPassword,
                                                        out vResult);
            }
            else
            {
                // Any file type other than client POA mapping is handled here, so this branch is
                // the default for all general bulk uploads.
                APC_ImportMaster oBlueFin = new APC_ImportMaster();
                oBlueFin.OraConnection = this.CurrentDatabase;
                // For General BULK File Upload 
                dtResult = oBlueFin.ImportMaster(user.LoginName, EncryptionUtility.Decrypt(user.Password),
                                                                user.DataString, oImportFile.icoption,
                                                                oImportFile.icfilename, oImportFile.icsrcfile,
                                                                string.Format("{0:dd/MM/yyyy hh:mm:ss:tt}", (oImportFile.icfiletime)),
                                                                user.DBFileDirectory,
                                                                (oImportFile.ChequeInward == true) ? "Y" : (oImportFile.nFormat == 2) ? "F" : "N",
                                                                user.FirmNumber,
                                                                user.FiredFrom,
                                                                oImportFile.iServerOutPutLocation,
                                                                oImportFile.iServerDownloadLocation,
                                                                user.DBServerUserName,
                                                                user.DBServerPassword,
                                                                // Note: LDConnection is sent from UI.
                                                                LDConnection,
                                                                out  vResult);
            }

            // Remove the 2-char status prefix from msg
            Result = vResult.Substring(2);
            // The error check uses the raw message with its prefix, since the prefix is what
            // carries the status; the stripped text handed back through Result is only for
            // display.
            bool hasError = ExceptionFormating.HasError(vResult);
            if (hasError) ExceptionFormating.SendException(vResult);
            return dtResult;
        }

        /// <summary>
        /// Insert POA Target Client Mapping Procedure
        /// </summary>
        public string InsertPOATargetClientMapping(string vFileName)
        {
            // sp_imppoatargetclientmapping (IUACT IN CHAR,INfirmnumber IN INT, ICFILEDIRECTORY IN VARCHAR2,ORESULT OUT VARCHAR2)
            string Result = string.Empty;
            // The procedure's parameter list is given in the comment above; parameters are bound
            // by name, so the order of the Add calls does not have to match it.
            DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_imppoatargetclientmapping");
            // The output parameter is given a size of 5000 so the procedure's result text has room
            // to be returned; a message longer than that cannot be received whole.
            CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
            // The value passed as IUACT is the caller's vFileName argument.
            CurrentDatabase.AddInParameter(cmd, "IUACT", DbType.AnsiString, vFileName);
            CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY", DbType.String,user.DBFileDirectory);
            // An output parameter only holds its value after the command has run, so reading
            // ORESULT is deferred into a delegate handed to Helper.BeginTran rather than done
            // before the call.
            Result = Helper.BeginTran(CurrentDatabase, cmd, () => CurrentDatabase.GetParameterValue(cmd, "ORESULT").ToString());
            // Trailing and leading padding from the procedure's output is removed before the
            // message is returned to the caller.
            return Result.Trim();
        }

        /// <summary>
        /// Get POA TargetClient Mapping Procedure
        /// </summary>
        public DataTable getPOATargetClientMapping()
        {
            DataSet Ds = null;
            StringBuilder StrSql = new StringBuilder();
            try
            {
                // Reads the whole mapping table with no filter, returning the POA id, DP id,
                // client id, CM BP id and client code columns for every row.
                StrSql.Append("select t.cpoaid,t.cdpid,t.cclientid,t.ccmbpid,t.ccdslclientcode from tblpoatargetclientmapping t");
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(StrSql));
                Ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // The first table of the result set holds the rows of the single SELECT.
            return Ds.Tables[0];
        }
        /// <summary>
        /// Insert to tblimporttransaction
        /// </summary>
        public DataTable InsertImportTransaction(modImportFiles oImportFile, out string result, string LDConnection)
        {
            DataTable dtResult = null;
            // Both the local message and the out parameter start empty, so result is assigned even
            // before the component call completes.
            string vResult = result = string.Empty;

            APC_ImportTransactions oBlueFin = new APC_ImportTransactions();
            oBlueFin.OraConnection = this.CurrentDatabase;
            // Compared with the master import, this call also passes the option type, import
            // format, payout type and the IsSpeede flag, and the LDConnection string from the
            // caller.
            dtResult = oBlueFin.ImportTransactions(user.LoginName, EncryptionUtility.Decrypt(user.Password),
                                                            user.DataString, oImportFile.icoption, oImportFile.iImportOptionType,
                                                            oImportFile.icfilename, oImportFile.icsrcfile, string.Format("{0:dd/MM/yyyy hh:mm:ss:tt}", (oImportFile.icfiletime)),
                                                            user.DBFileDirectory,
                                                            oImportFile.iImportFormat, oImportFile.iPayOutType, oImportFile.IsSpeede,
                                                            user.FirmNumber, user.FiredFrom,
                                                            oImportFile.iServerOutPutLocation,
                                                            oImportFile.iServerDownloadLocation,
                                                            user.DBServerUserName,
                                                            user.DBServerPassword,
                                                            // Note: LDConnection is sent from UI.
                                                            LDConnection, out  vResult);
            // When the import produced rows, the message is only stripped and handed back without
            // being reported; when it produced no rows, an error in the message is also sent
            // through ExceptionFormating.
            if (dtResult != null && dtResult.Rows.Count > 0)
            {
                // Remove the 2-char status prefix from msg
                if (ExceptionFormating.HasError(vResult)) result = vResult.Substring(2);
                else result = vResult.Substring(2);
            }
            else
            {
                // Remove the 2-char status prefix from msg
                bool hasError = ExceptionFormating.HasError(vResult);
                if (hasError) ExceptionFormating.SendException(vResult);
                // On the no-rows path the caller still receives the message text after the prefix,
                // whether or not it was an error.
                result = vResult.Substring(2);
            }
            return dtResult;
        }


        /// <summary>
        /// Insert to tblimportPledge
        /// </summary>
        public DataTable InsertImportPledge(modImportFiles oImportFile, out string result, string LDConnection)
        {
            DataTable dtResult = null;
            // Pledge imports share one component object; only its method and the extra client-role
            // argument differ between pledge requests and pledge status files.
            string vResult = result = string.Empty;
            APC_ImportPledge oPledge = new APC_ImportPledge();

            // Only these two file types call the component; for any other FileType no import runs,
            // dtResult stays null and the message stays empty.
            if (oImportFile.FileType == modTypes.ImportTypes.ImportPledgeRequest)
            {
                oPledge.OraConnection = this.CurrentDatabase;
                dtResult = oPledge.ImportPledgeInstructions(user.LoginName, EncryptionUtility.Decrypt(user.Password),
                    user.DataString, user.FirmNumber, user.FiredFrom, oImportFile.icfilename,
                     oImportFile.iServerOutPutLocation, oImportFile.iServerDownloadLocation,user.DBServerUserName,user.DBServerPassword, out vResult);
            }
            else if (oImportFile.FileType == modTypes.ImportTypes.ImportPledgeStatus)
            {
                oPledge.OraConnection = this.CurrentDatabase;
                dtResult = oPledge.ImportPledgeStatus(user.LoginName, EncryptionUtility.Decrypt(user.Password),
                    user.DataString, user.FirmNumber, user.FiredFrom, oImportFile.icfilename, oImportFile.CCLIENTROLE,
                     oImportFile.iServerOutPutLocation, oImportFile.iServerDownloadLocation, user.DBServerUserName, user.DBServerPassword, out vResult);
            }

            // Unlike the transaction import, a successful pledge import with rows returns an empty
            // result unless the message reports an error, so callers see text only when something
            // went wrong.
            if (dtResult != null && dtResult.Rows.Count > 0)
            {
                // Remove the 2-char status prefix from msg
                if (ExceptionFormating.HasError(vResult)) result = vResult.Substring(2);
                else result = string.Empty;
            }
            else
            {
                // Remove the 2-char status prefix from msg
                bool hasError = ExceptionFormating.HasError(vResult);
                if (hasError) ExceptionFormating.SendException(vResult);
                // With no rows returned the stripped message is passed back even when it is not an
                // error, so the caller can show why nothing was imported.
                result = vResult.Substring(2);
            }
            return dtResult;
        }

        /// <summary>
        /// Import signatures
        /// </summary>
        public DataTable InsertImportSignature(modImportFiles oImportFile)
        {
            DataTable dtResult = null;
            string vResult = string.Empty;

            APC_ImportSignatures oBlueFin = new APC_ImportSignatures();
            oBlueFin.OraConnection = this.CurrentDatabase;
            // The corporate flag is true only for the corporate-signature file type; all other
            // signature imports are sent as non-corporate. The component's message is not passed
            // back to the caller; it is only checked and reported on error.
            dtResult = oBlueFin.ImportSignature(user.LoginName, EncryptionUtility.Decrypt(user.Password),
                                                user.DataString, oImportFile.icoption,
                                                user.FirmNumber,
                                                (oImportFile.FileType == modTypes.ImportTypes.ImportCorporateSignature) ? true : false,
                                                user.FiredFrom,
                                                oImportFile.iServerOutPutLocation,
                                                oImportFile.iServerDownloadLocation,
                                                user.DBServerUserName,
                                                user.DBServerPassword,
                                                out vResult);
            bool hasError = ExceptionFormating.HasError(vResult);
            if (hasError) ExceptionFormating.SendException(vResult);
            return dtResult;
        }

        /// <summary>
        /// Returns the message without its first two characters when it contains "03" anywhere in
        /// the text, and an empty string for everything else, including an empty input. For
        /// example, "03File missing" gives "File missing", while "00Done" gives "".
        /// </summary>
        private static string FormatError(string ErrorMsg)
        {
            // Contains searches the whole string, not just the prefix, so "00Row 03 bad" also
            // matches and is returned as "Row 03 bad".
            if (ErrorMsg != string.Empty)
                if (ErrorMsg.Contains("03"))//BLUEFIN ERR CODE :03
                    return ErrorMsg.Remove(0, 2);
            return string.Empty;
        }


        /// <summary>
        /// Set corporate signatory
        /// </summary>
        public string SetCorporateSignature(string vFileName, string vImportType, string vOutputFile)
        {
            string Result = string.Empty;
            //Sp_Impcorporatesignatory (IMUACT IN char, INfirmnumber In Int,ICFILEDIRECTORY IN Varchar2, ICSIGNFOLDER IN Varchar2, ICFILENAME IN Varchar2,ICOUTFILENAME IN Varchar2, ORESULT OUT Varchar2)
            DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Impcorporatesignatory");
            // Like the POA mapping procedure, the result comes back through a 5000-character
            // ORESULT output that is read after execution and trimmed.
            CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
            // The caller's import type goes in as IMUACT, while the file name and output file name
            // are bound to their own parameters further down.
            CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.AnsiString, vImportType);
            CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY", DbType.AnsiString, user.DBFileDirectory);
            // The signature sub-folder name is fixed to "SIGN"; only the base directory comes from
            // the user's settings.
            CurrentDatabase.AddInParameter(cmd, "ICSIGNFOLDER", DbType.AnsiString, "SIGN");
            CurrentDatabase.AddInParameter(cmd, "ICFILENAME", DbType.AnsiString, vFileName);
            CurrentDatabase.AddInParameter(cmd, "ICOUTFILENAME", DbType.AnsiString, vOutputFile);
            Result = Helper.BeginTran(CurrentDatabase, cmd, () => CurrentDatabase.GetParameterValue(cmd, "ORESULT").ToString());
            return Result.Trim();
        }

        /// <summary>
        /// Get Most recent upload records for a specific time period
        /// </summary>
        /// <returns></returns>
        public DataTable getRecentUpload(string oFileType, string ImportType, DateTime startDate)
        {
            DataSet Ds = null;
            StringBuilder StrSql = new StringBuilder();
            try
            {
                // The same column list is used by getTopOne, so both methods return tables with
                // identical shape for the caller.
                StrSql.Append("select CFILETYPE,CFILENAME,DFILEDATE,TFILETIME,CUSERNAME,DIMPEXPDATE,TIMPEXPSTARTTIME,TIMPEXPENDTIME,NNOOFRECORDS, ");
                StrSql.Append("NSUCCESSRECORDS,NFAILURERECORDS,CIMPEXPSTATUS,CSUCCESSFAILURESTATUS,CFAILUREREASON,DSTARTDATE,DENDDATE,CFOLDERNAME ");
                // File type and status are bound as named parameters, but the start date is
                // written into the SQL text as a day, three-letter month and four-digit year
                // string; ToString without a culture uses the current culture for the month
                // abbreviation, and the database must accept that text as a date for the
                // comparison with Trunc(dimpexpdate). Newest imports come first, with ties on date
                // ordered by end time.
                StrSql.Append(string.Format("from dpnsdl.tblimpexpfileinfo where CFILETYPE=:CFILETYPE AND cimpexpstatus =:CIMPEXPSTATUS And Trunc(dimpexpdate) >= '{0}' order by dimpexpdate desc,timpexpendtime desc", startDate.ToString("ddMMMyyyy")));
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(StrSql));
                // Parameter names match the :CFILETYPE and :CIMPEXPSTATUS placeholders in the SQL
                // text.
                CurrentDatabase.AddInParameter(dbCommand, "CFILETYPE", DbType.AnsiString, oFileType);
                CurrentDatabase.AddInParameter(dbCommand, "CIMPEXPSTATUS", DbType.AnsiString, ImportType);
                Ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return Ds.Tables[0];
        }

        /// <summary>
        /// Get the most recent upload record for a file type
        /// </summary>
        /// <returns></returns>
        public DataTable getTopOne(string oFileType)
        {
            DataSet Ds = null;
            StringBuilder StrSql = new StringBuilder();
            try
            {
                StrSql.Append("select CFILETYPE,CFILENAME,DFILEDATE,TFILETIME,CUSERNAME,DIMPEXPDATE,TIMPEXPSTARTTIME,TIMPEXPENDTIME,NNOOFRECORDS, ");
                StrSql.Append("NSUCCESSRECORDS,NFAILURERECORDS,CIMPEXPSTATUS,CSUCCESSFAILURESTATUS,CFAILUREREASON,DSTARTDATE,DENDDATE,CFOLDERNAME ");
                // In Oracle, rownum is assigned before an ORDER BY at the same level, so the sort
                // is done in the inner query and the outer rownum=1 then picks the newest row by
                // import date and end time. No matching file type gives an empty table rather than
                // an error.
                StrSql.Append("from (select * from dpnsdl.tblimpexpfileinfo where CFILETYPE=:CFILETYPE order by dimpexpdate desc,timpexpendtime desc) where rownum=1");
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(StrSql));
                CurrentDatabase.AddInParameter(dbCommand, "CFILETYPE", DbType.AnsiString, oFileType);
                Ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return Ds.Tables[0];
        }

        /// <summary>
        /// Insert to tblimportResponse
        /// </summary>
        public DataTable InsertImportResponse(modImportFiles oImportFile, out string vResult)
        {
            DataTable dtResult = null;
            string vOutMessage = string.Empty;

            // Only instruction responses and global instruction responses are handled; any other
            // file type leaves dtResult null and the message empty.
            switch (oImportFile.FileType)
            {
                case modTypes.ImportTypes.ImportInstructionResponse: //No Advice
                    APC_ImportInstructionsResponse oInstructionResponse = new APC_ImportInstructionsResponse();
                    oInstructionResponse.OraConnection = this.CurrentDatabase;
                    // The instruction response call needs imuact and the IsSpeede flag, which the
                    // global response call does not take; the two calls also differ in where the
                    // download location sits in the argument list.
                    dtResult = oInstructionResponse.ImportInstructionsResponse(user.LoginName, EncryptionUtility.Decrypt(user.Password),
                                                                                user.DataString, oImportFile.imuact, oImportFile.IsSpeede, oImportFile.icfilename,
                                                                                oImportFile.iServerOutPutLocation,
                                                                                oImportFile.iServerDownloadLocation,
                                                                                user.FirmNumber,
                                                                                user.FiredFrom,
                                                                                user.DBServerUserName,
                                                                                user.DBServerPassword,
                                                                                out vOutMessage);
                    break;

                case modTypes.ImportTypes.ImportGlobalInstructionsResponse:
                    APC_ImportGlobalInstructionsResponse oGlobalInstructionResponse = new APC_ImportGlobalInstructionsResponse();
                    oGlobalInstructionResponse.OraConnection = this.CurrentDatabase;
                    dtResult = oGlobalInstructionResponse.ImportGlobalInstructionsResponse(user.LoginName, EncryptionUtility.Decrypt(user.Password),
                                                                                user.DataString, oImportFile.icfilename,
                                                                                oImportFile.iServerOutPutLocation,
                                                                                user.FirmNumber,
                                                                                user.FiredFrom,
                                                                                oImportFile.iServerDownloadLocation,
                                                                                user.DBServerUserName,
                                                                                user.DBServerPassword,
                                                                                out vOutMessage);
                    break;
            }
            // Remove the 2-char status prefix from msg
            vResult = vOutMessage.Substring(2);
            // Both response types end the same way: the caller gets the stripped text through
            // vResult, and errors are detected from the raw message and reported.
            bool hasError = ExceptionFormating.HasError(vOutMessage);
            if (hasError) ExceptionFormating.SendException(vOutMessage);
            return dtResult;
        }

        /// <summary>
        /// Returns code and name pairs of the firm's general accounts in the BANKACCTS group, for
        /// the caller to present as a bank choice.
        /// </summary>
        public DataTable getBankName()
        {
            DataSet Ds = null;
            StringBuilder StrSql = new StringBuilder();
            try
            {
                // The firm number is an integer written straight into the SQL text; the group code
                // is a fixed literal.
                StrSql.Append(string.Format("SELECT Caccountcode, Caccountname FROM dpnsdl.TBLGENERALACCOUNTS WHERE Nfirmnumber = {0} AND Cgroupcode = 'BANKACCTS' ", user.FirmNumber));
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(StrSql));
                Ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return Ds.Tables[0];
        }

        /// <summary>
        /// Imports a bank statement file for the bank, format, bank id and account number the
        /// caller set on the modImportFiles, and returns the component's result table.
        /// </summary>
        public DataTable InsertImportBankStatement(modImportFiles oImportFile, out string vResult)
        {
            DataTable dtResult = null;
            string vOutMessage = string.Empty;
            APC_ImportBankStatement oBankStatement = new APC_ImportBankStatement();
            oBankStatement.OraConnection = this.CurrentDatabase;
            // The file time uses the same 12-hour "dd/MM/yyyy hh:mm:ss:tt" format as the master
            // and transaction imports, so these components receive times in one shape.
            dtResult = oBankStatement.ImportBankStatement(user.LoginName, EncryptionUtility.Decrypt(user.Password),
                                                            user.DataString, oImportFile.iImportBankSelection, oImportFile.iImportBankFormat,
                                                            oImportFile.iImportBankID, oImportFile.icfilename,
                                                            oImportFile.iImportAccNo, string.Format("{0:dd/MM/yyyy hh:mm:ss:tt}", (oImportFile.icfiletime)),
                                                            user.FirmNumber, user.FiredFrom,
                                                            oImportFile.iServerOutPutLocation,
                                                            oImportFile.iServerDownloadLocation,
                                                            user.DBServerUserName, user.DBServerPassword,
                                                            out vOutMessage);
            // Remove the 2-char status prefix from msg
            vResult = vOutMessage.Substring(2);
            // As in the other imports, the raw message decides whether an error is reported, while
            // vResult carries the text after the prefix back to the caller.
            bool hasError = ExceptionFormating.HasError(vOutMessage);
            if (hasError) ExceptionFormating.SendException(vOutMessage);
            return dtResult;
        }
    }
}
