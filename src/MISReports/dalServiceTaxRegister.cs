/*
 * Fetches the service tax register for a date range in summary, detail or combined form. A
 * one-letter option is turned into the report's option enum before the call on the current
 * database connection. Both returned error text and thrown exceptions are sent to exception
 * handling.
 */
using System;
using System.Linq;
using ldNSDLDLL.Class.Reports.MIS;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Helper;
using Model.User;

namespace DataAccessLayer.MISReports
{
    public class dalServiceTaxRegister : DALBase
    {
        public dalServiceTaxRegister(modUsers user)
            : base(user)
        {

        }

        public DataTable getServiceTaxRegister(DateTime vFromDate, DateTime vToDate, string vIsSummaryDetailRegister)
        {
            Database Currentdatabase = CurrentDatabase;
            DataTable objDT = null;
            string strError = string.Empty;

            try
            {
                APC_ServiceTaxRegister oRPT = new APC_ServiceTaxRegister();
                oRPT.OraConnection = Currentdatabase;

                // The option match is exact and case-sensitive: "S" gives Summary, "D" gives
                // Details, and anything else, including null or "s", gives All.
                objDT = oRPT.ServiceTaxRegister(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString, 
                    user.FirmNumber, vFromDate, vToDate,
                    vIsSummaryDetailRegister == "S" ? APC_ServiceTaxRegister.STRegisterOption.Summary  :
                    (vIsSummaryDetailRegister == "D" ? APC_ServiceTaxRegister.STRegisterOption.Details  : APC_ServiceTaxRegister.STRegisterOption.All),
                    user.FiredFrom, ref strError);
                if (Model.ExceptionFormating.HasError(strError))
                    Model.ExceptionFormating.SendException(strError);
            }
            catch (Exception exp)
            {
                // If the report throws, objDT stays null and null is returned, unless
                // SendException itself throws.
                Helper.SendException(exp);
            }
            return objDT;
        }
    }
}
