/*
 * Fetches the remat ageing report data for the current user. The requested register type is mapped
 * to request type values for the register and ageing-analysis report classes. The ageing analysis
 * then runs against the base class's current database. The user's decrypted password, data source
 * and firm number are passed along with the date range. An error message returned by reference is
 * handed to ExceptionFormating before the result table is returned.
 */
using ldNSDLDLL.Class.Reports.MIS;
using Model;
using Model.Helper;
using Model.MISReports.Register;
using Model.User;
using System;

using System.Data;

namespace DataAccessLayer.MISReports.Register
{
    public class dalRematRegister : DALBase
    {
        /// <summary>
        /// The user goes to DALBase, which supplies the user and CurrentDatabase fields used below.
        /// </summary>
        public dalRematRegister(modUsers oUser)
            : base(oUser)
        {
        }

        public DataTable getRematRegisterDetails(modRematRegisterParam vmodRematRegisterParam)
        {
            ldNSDLDLL.Class.Reports.MIS.APC_RematRegister.RematRequestType _aPC_RematRegister_RematRequestType = new ldNSDLDLL.Class.Reports.MIS.APC_RematRegister.RematRequestType();
            ldNSDLDLL.Class.Reports.MIS.APC_RematAgeingAnalysis.RematRequestType _aPC_RematAgingAnalysis_RematRequestType = new ldNSDLDLL.Class.Reports.MIS.APC_RematAgeingAnalysis.RematRequestType();
            // Executed maps to 3, Rejected to 1 and Surrender to 2 for both request types; any
            // other register type keeps the zero value from the default constructors.
            switch ((Settings.DematRegisterType)vmodRematRegisterParam.RematRegisterType)
            {
                case Settings.DematRegisterType.Executed:
                    _aPC_RematRegister_RematRequestType = (ldNSDLDLL.Class.Reports.MIS.APC_RematRegister.RematRequestType)3;
                    _aPC_RematAgingAnalysis_RematRequestType = (ldNSDLDLL.Class.Reports.MIS.APC_RematAgeingAnalysis.RematRequestType)3;
                    break;
                case Settings.DematRegisterType.Rejected:
                    _aPC_RematRegister_RematRequestType = (ldNSDLDLL.Class.Reports.MIS.APC_RematRegister.RematRequestType)1;
                    _aPC_RematAgingAnalysis_RematRequestType = (ldNSDLDLL.Class.Reports.MIS.APC_RematAgeingAnalysis.RematRequestType)1;
                    break;
                case Settings.DematRegisterType.Surrender:
                    _aPC_RematRegister_RematRequestType = (ldNSDLDLL.Class.Reports.MIS.APC_RematRegister.RematRequestType)2;
                    _aPC_RematAgingAnalysis_RematRequestType = (ldNSDLDLL.Class.Reports.MIS.APC_RematAgeingAnalysis.RematRequestType)2;
                    break;
            }
            APC_RematRegister oRematRegister = new APC_RematRegister();
            APC_RematAgeingAnalysis oRematAgingAnalysis = new APC_RematAgeingAnalysis();

            // The connection must be set before the report method is called.
            oRematRegister.OraConnection = this.CurrentDatabase;
            oRematAgingAnalysis.OraConnection = this.CurrentDatabase;

            //To store result
            DataTable dtRematAgingResult = new DataTable();
            //To store error result
            string _ErrorMessage = "";

            // Convert.ToDateTime throws on a date string it cannot parse; the 0 and four empty
            // strings are fixed arguments, and the returned table replaces the empty one.
            dtRematAgingResult = oRematAgingAnalysis.RematAgeingAnalysis(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, Convert.ToDateTime(vmodRematRegisterParam.FromDate), Convert.ToDateTime(vmodRematRegisterParam.ToDate), _aPC_RematAgingAnalysis_RematRequestType, 0, string.Empty, string.Empty, string.Empty, string.Empty, user.FiredFrom, ref _ErrorMessage, vmodRematRegisterParam.CHKVALUATION);
            // The result is returned only after the error check, so the table reaches the caller
            // only if SendException does not throw.
            if (ExceptionFormating.HasError(_ErrorMessage)) ExceptionFormating.SendException(_ErrorMessage);
            return dtRematAgingResult;
        }
    }
}
