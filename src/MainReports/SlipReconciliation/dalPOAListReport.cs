/*
 * Fetches the POA instructions list for a date range by passing the user's login details, firm
 * number and the from and to dates to the POA instructions component on the inherited database
 * connection, then raising any error message the component returns.
 */
using System;
using System.Data;
using Model;
using ldNSDLDLL.Class.Reports;
using Model.Helper;
using Model.MainReports.SlipReconciliation;

namespace DataAccessLayer.MainReports.SlipReconciliation
{
    public class dalPOAListReport : DALBase
    {
        /// <summary>
        /// Function to Instantiate Message Logger
        /// </summary>
        /// <param name="oUser">user information</param>
        public dalPOAListReport(Model.User.modUsers oUser)
            : base(oUser)
        {
        }

        public DataTable getPOAListDetails(modPOAList vmodPOAList)
        {
            APC_POAInstructionsList APC_POAInstructionsList = new APC_POAInstructionsList();
            APC_POAInstructionsList.OraConnection = CurrentDatabase;
            DataTable dt = new DataTable();
            string strErrorMsg = string.Empty;
            // FromDate and ToDate are converted with Convert.ToDateTime before the call, so a
            // value that cannot be converted throws here, outside any catch, rather than inside
            // the component.
            dt = APC_POAInstructionsList.POAInstructionsList(user.LoginName,
               EncryptionUtility.Decrypt(user.Password),
               user.DataString,
               user.FirmNumber,
               Convert.ToDateTime(vmodPOAList.FromDate),
               Convert.ToDateTime(vmodPOAList.ToDate),
               user.FiredFrom,
               ref strErrorMsg);

            if (ExceptionFormating.HasError(strErrorMsg)) ExceptionFormating.SendException(strErrorMsg);

            return dt;
        }

    }
}
