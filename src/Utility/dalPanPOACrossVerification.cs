/*
 * Runs PAN or POA cross-verification against the LD side and records POA import results.
 * getPANPOAVerificationDetails sets up an APC_LDLink component with the LD connection string, the
 * caller's LD firm number and the current user's credentials. It then runs the PAN or the POA
 * check, depending on reportName. saveDetails hands an import file name and an LD firm number to
 * the sp_ldpoaupdate stored procedure. The two methods share only the user and the database from
 * DALBase.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model;
using Model.User;
using Model.Utility;
using Model.Helper;
using Model.Settings;

namespace DataAccessLayer.Utility
{
    public class dalPanPOACrossVerification : DALBase
    {
        public dalPanPOACrossVerification(modUsers user)
            : base(user)
        { }

        /// <summary>
        /// To Get Details 
        /// </summary>
        /// <param name="vFromDate"></param>
        /// <param name="vToDate"></param>
        /// <param name="FirmNumber"></param>
        /// <param name="reportName"></param>
        /// <param name="cLDConnectString"></param>
        /// <returns></returns>
        public DataTable getPANPOAVerificationDetails(DateTime vFromDate, DateTime vToDate, string FirmNumber, ReportName reportName, string cLDConnectString)
        {
            DataTable _dataTable = null;
            string Message = string.Empty;
            ldNSDLDLL.Class.Utility.APC_LDLink API = new ldNSDLDLL.Class.Utility.APC_LDLink();
            API.OraConnection = CurrentDatabase;
            API.LDConnectString = cLDConnectString;
            // The LD firm number comes from the caller, while the local firm number still comes
            // from the logged-in user.
            API.LDFirmNumber = FirmNumber;
            API.SELVOTECFirmNumber = user.FirmNumber;
            API.OraConnection = CurrentDatabase;
            API.SELVOTECDataString = user.DataString;
            API.FiredFrom = user.FiredFrom;
            API.SELVOTECUserName = user.LoginName;
            API.SELVOTECPassword =EncryptionUtility.Decrypt(user.Password);

            // Only the POA check uses the date range, and the PAN check ignores vFromDate and
            // vToDate; any other ReportName makes neither call and leaves _dataTable null.
            if (reportName == ReportName.IDeASPANVerification)
            {
                _dataTable = API.PANCrossVerification(ref Message);
            }
            else if (reportName == ReportName.IDeASPOAVerification)
            {
                _dataTable = API.POACrossVerification(vFromDate, vToDate, ref Message);
            }
            // Both checks report errors through Message, and an error found by HasError is passed
            // to SendException before the table is returned.
            if (ExceptionFormating.HasError(Message))
                ExceptionFormating.SendException(Message);

            return _dataTable;
        }

        /// <summary>
        /// To save Details
        /// </summary>
        /// <param name="ldFirmNumber"></param>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public string saveDetails(string ldFirmNumber,string FileName)
        {

            string result = string.Empty;
            try
            {
                // This procedure receives the import file name and the LD firm number, and its
                // text reply comes back through ORESULT.
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_ldpoaupdate");

                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);

                CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.String, user.DBFileDirectory);
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "ICIMPORTFILENAME", DbType.String, FileName);
                CurrentDatabase.AddInParameter(cmd, "ICLDFIRMNUMBER", DbType.String, ldFirmNumber);
                        

                // result starts empty and is replaced only by what BeginTran returns from the
                // callback that reads ORESULT, then trimmed before returning.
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
