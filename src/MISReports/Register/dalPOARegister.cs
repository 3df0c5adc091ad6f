/*
 * Produces the power-of-attorney register. The report object is given the current database
 * connection and is called with the user's credentials, firm, date range, client code and name
 * ranges, and the UDS client setting. A non-empty error string from the report is raised before
 * the table is returned.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;
using ldNSDLDLL.Class.Reports.MIS;
using Model.User;

namespace DataAccessLayer.MISReports.Register
{
    public class dalPOARegister : DALBase
    {
        public dalPOARegister(modUsers oUser)
            : base(oUser)
        {
        }

        public DataTable getPOARegisterDetails(Model.MISReports.Register.modPOARegisterReportParam POARegisterReportParam)
        {
            DataTable tbl = new DataTable();
            string strError = string.Empty;

            APC_POARegister objOP = new APC_POARegister();
            objOP.OraConnection = CurrentDatabase;
            // The password is decrypted just before the call, and the two dates must parse through
            // Convert.ToDateTime.
            tbl = objOP.POARegister(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString,
                user.FirmNumber, Convert.ToDateTime(POARegisterReportParam.FromDate), Convert.ToDateTime(POARegisterReportParam.ToDate),
                POARegisterReportParam.FromClientCode, POARegisterReportParam.ToClientCode, POARegisterReportParam.FromName, POARegisterReportParam.ToName,
                POARegisterReportParam.UDSClients, user.FiredFrom, ref strError);
            if (Model.ExceptionFormating.HasError(strError)) Model.ExceptionFormating.SendException(strError);
            return tbl;
        }

    }
}
