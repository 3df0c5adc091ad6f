/*
 * Sends financial JV data for the current user's firm and financial year toward the LD side.
 * getJVDetails fetches JV details through the APC_LDLink component. getLDAccountCode reads
 * matching rows from LDFIBS over the DPLDLINK database link, and getAccountCode reads them from
 * the local tblgeneralacct table. SaveFinancialTransfer posts one transfer through one of two
 * stored procedures. Every method takes its firm number, financial year and credentials from the
 * modUsers instance given to the constructor, and runs against CurrentDatabase.
 * SaveFinancialTransfer must read the firm's cLDJVIndividual setting first, because that setting
 * decides which procedure runs and which parameters it receives.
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
    /// <summary>
    /// Declares no fields of its own; the user and the database it works with come through DALBase.
    /// </summary>
    public class dalFinancialTransferToLD : DALBase
    {
        /// <summary>
        /// Hands the user to DALBase, and the methods later read it back as user alongside
        /// CurrentDatabase.
        /// </summary>
        public dalFinancialTransferToLD(modUsers user)
            : base(user)
        { }

        /// <summary>
        /// To Get JV Details
        /// </summary>
        /// <param name="LDConnectionString"></param>
        /// <returns></returns>
        public DataSet getJVDetails(string LDConnectionString)
        {
            DataSet _dataSet = new DataSet();
            string Message = string.Empty;
            // A new link object is built on each call and filled with the local database, the LD
            // connection string and the user's firm, data string, origin and login before the
            // transfer call, so nothing carries over between calls.
            ldNSDLDLL.Class.Utility.APC_LDLink API = new ldNSDLDLL.Class.Utility.APC_LDLink();
            API.OraConnection = CurrentDatabase;
            API.LDConnectString = LDConnectionString;
            API.SELVOTECFirmNumber = user.FirmNumber;
            API.SELVOTECDataString = user.DataString;
            API.FiredFrom = user.FiredFrom;
            API.SELVOTECUserName = user.LoginName;
            // The user object holds the password encrypted, and it is decrypted only at this point
            // to be handed to the link component.
            API.SELVOTECPassword = EncryptionUtility.Decrypt(user.Password);
            // The component reports problems through the Message string passed by ref rather than
            // through its return value, so Message starts empty and is checked right after the
            // call.
            _dataSet = API.FinancialTransfertoLD(user.FinancialYear, ref Message);
            // A message that HasError treats as an error goes to SendException; otherwise the data
            // set is returned as the component produced it.
            if (ExceptionFormating.HasError(Message))
                ExceptionFormating.SendException(Message);

            return _dataSet;
        }

        /// <summary>
        /// To Get Account Code
        /// </summary>
        /// <param name="vLDCODE"></param>
        /// <param name="vLDFirmNumber"></param>
        /// <returns></returns>
        public DataTable getLDAccountCode(string vLDCODE, string vLDFirmNumber)
        {
            DataSet ds = null;
            try
            {
                // Only LDFIBS rows whose Code starts with Fa qualify, and the @DPLDLINK suffix
                // makes Oracle read the table through that database link; both filter values are
                // bound as string parameters.
                string cmdText = "SELECT OOWNCODE,FIBSACCT,FIRMNUMBER FROM LDFIBS@DPLDLINK  Where Code Like 'Fa%' and OOWNCODE=:vLDCODE and FIRMNUMBER=:vLDFirmNumber";
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(cmdText);
                CurrentDatabase.AddInParameter(dbCommand, "vLDCODE", DbType.String, vLDCODE);
                CurrentDatabase.AddInParameter(dbCommand, "vLDFirmNumber", DbType.String, vLDFirmNumber);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // Returns the first table of the result, which has no rows when nothing matches the
            // code and firm.
            return ds.Tables[0];
        }

        /// <summary>
        /// To Save Financial Transfer Details
        /// </summary>
        /// <param name="vmodFinancialParam"></param>
        /// <returns></returns>
        public string SaveFinancialTransfer(modFinancialTransferToLD vmodFinancialParam)
        {
            string result = string.Empty;
            try
            {
                DataSet ds = null;
                DbCommand dbCmd = null;
                try
                {
                    // The firm's cLDJVIndividual flag picks the JV procedure, so this lookup has
                    // to run before any command parameters are added.
                    dbCmd = CurrentDatabase.GetSqlStringCommand(String.Format("Select cLDJVIndividual from tblparameter where nfirmnumber={0}", user.FirmNumber));
                    ds = CurrentDatabase.ExecuteDataSet(dbCmd);

                }
                catch (Exception ex)
                {
                    Helper.SendException(ex);
                }

                DbCommand cmd = null;
                // When the parameter row is missing, no procedure runs, result keeps its empty
                // start value and the method returns an empty string.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    // Only the first column of the first row is read: Y selects SP_LDSingleJv and
                    // N selects sp_ldjv.
                    if (ds.Tables[0].Rows[0][0].ToString() == "Y")
                    {
                        cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_LDSingleJv");
                    }
                    else if (ds.Tables[0].Rows[0][0].ToString() == "N")
                    {
                        cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_ldjv");
                    }


                    // ORESULT is sized at 5000 characters so it can hold the procedure's reply
                    // text.
                    CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.String, 5000);
                    CurrentDatabase.AddInParameter(cmd, "IUACT", DbType.AnsiString, "I");
                    CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
                    CurrentDatabase.AddInParameter(cmd, "IJVNUMBER", DbType.String, vmodFinancialParam.JVDESCRIPTION);
                    // JVDATE and DBALDATE are nullable and are read through .Value, so both must
                    // be set; each is sent as text in day/month/year order with two-digit day and
                    // month.
                    CurrentDatabase.AddInParameter(cmd, "IJVDATE", DbType.String, vmodFinancialParam.JVDATE.Value.ToString("dd/MM/yyyy"));
                    CurrentDatabase.AddInParameter(cmd, "IOFFSETAC", DbType.String, vmodFinancialParam.CACCOUNTCODE);
                    CurrentDatabase.AddInParameter(cmd, "INARRATION", DbType.String, vmodFinancialParam.NARRATION);
                    CurrentDatabase.AddInParameter(cmd, "ILDJVNO", DbType.String, vmodFinancialParam.LDJVDESCRIPTION);
                    CurrentDatabase.AddInParameter(cmd, "ILDEXCHNG", DbType.String, vmodFinancialParam.CLDEXCHANGECODE);
                    CurrentDatabase.AddInParameter(cmd, "ILDOFFSETAC", DbType.String, vmodFinancialParam.LDCACCOUNTCODE);
                    CurrentDatabase.AddInParameter(cmd, "ILDNAR1", DbType.String, vmodFinancialParam.LDNARRATION1);
                    // A blank or whitespace-only second, third or fourth narration is sent as a
                    // single space instead of the caller's value.
                    CurrentDatabase.AddInParameter(cmd, "ILDNAR2", DbType.String, string.IsNullOrWhiteSpace(vmodFinancialParam.LDNARRATION2) ? " " : vmodFinancialParam.LDNARRATION2);
                    CurrentDatabase.AddInParameter(cmd, "ILDNAR3", DbType.String, string.IsNullOrWhiteSpace(vmodFinancialParam.LDNARRATION3) ? " " : vmodFinancialParam.LDNARRATION3);
                    CurrentDatabase.AddInParameter(cmd, "ILDNAR4", DbType.String, string.IsNullOrWhiteSpace(vmodFinancialParam.LDNARRATION4) ? " " : vmodFinancialParam.LDNARRATION4);
                    CurrentDatabase.AddInParameter(cmd, "ICFINYEAR", DbType.String, user.FinancialYear);
                    CurrentDatabase.AddInParameter(cmd, "ILDFIRMNO", DbType.String, vmodFinancialParam.LDFIRMNUMBER);
                    // The boolean CREDIT goes out as Y or N, and the same is done for
                    // CCLOSEDACCOUNTS below.
                    CurrentDatabase.AddInParameter(cmd, "ICHKCREDIT", DbType.String, vmodFinancialParam.CREDIT ? "Y" : "N");
                    CurrentDatabase.AddInParameter(cmd, "ILDBALDATE", DbType.String, vmodFinancialParam.DBALDATE.Value.ToString("dd/MM/yyyy"));
                    CurrentDatabase.AddInParameter(cmd, "ICCREDITTRANSFER", DbType.String, vmodFinancialParam.CCREDITTRANSFER);
                    // Only sp_ldjv receives iconlyclosedaccount; SP_LDSingleJv gets the same list
                    // without it.
                    if (ds.Tables[0].Rows[0][0].ToString() == "N") 
                        CurrentDatabase.AddInParameter(cmd, "iconlyclosedaccount", DbType.String, vmodFinancialParam.CCLOSEDACCOUNTS ? "Y" : "N");

                    // BeginTran receives the command and a callback that reads ORESULT back from
                    // it, and whatever BeginTran returns is stored in result.
                    result = Helper.BeginTran(CurrentDatabase, cmd,
                        delegate
                        {
                            result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
                            return result;
                        });

                }
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // The procedure's reply is trimmed of surrounding whitespace before it is returned.
            return result.Trim();
        }

        /// <summary>
        /// To Get Account Code
        /// </summary>
        /// <param name="vAccountCode"></param>
        /// <returns></returns>
        public DataTable getAccountCode(string vAccountCode)
        {
            DataSet ds = null;
            try
            {
                // Reads every column of tblgeneralacct for one account code in the current firm
                // only; the code is bound as a parameter, and the firm number is written into the
                // SQL text.
                string cmdText = string.Format("SELECT * FROM tblgeneralacct where CACCOUNTCODE=:vAccountCode and nfirmnumber={0}", user.FirmNumber);
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(cmdText);
                CurrentDatabase.AddInParameter(dbCommand, "vAccountCode", DbType.String, vAccountCode);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
    }
}
