/*
 * Runs the networth calculator through APC_NetworthCalculator for an as-on date, the company's
 * networth and an allowed networth, scoped by the current user's firm. Error text in the library's
 * out message is forwarded to ExceptionFormating.SendException. The resulting table is returned as
 * the library gave it.
 */
using System;
using System.Data.Common;
using System.Data;


using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Security.Cryptography;
using System.Net.Mail;

using Model;
using Model.Settings;
using Model.Helper;
using Model.User;
using Model.MISReports;



namespace DataAccessLayer.MISReports
{
    /// <summary>
    /// This class used ti generate Networth calculataor data.
    /// </summary>
    public class dalNetworthCalculator : DALBase
    {
        /// <summary>
        /// The user given here supplies the credentials, firm and FiredFrom sent to the calculator.
        /// </summary>
        public dalNetworthCalculator(Model.User.modUsers ouser)
            : base(ouser)
        { }

        /// <summary>
        /// This method is used to execute Networth calculataor.
        /// </summary>
        /// <param name="vNetworthCalculatorparam"></param>
        /// <returns></returns>
        public DataTable getNetworthCalculator(NetworthCalculatorparam vNetworthCalculatorparam)
        {
            ldNSDLDLL.Class.Reports.MIS.APC_NetworthCalculator objNetworthCalculator = new ldNSDLDLL.Class.Reports.MIS.APC_NetworthCalculator();
            objNetworthCalculator.OraConnection = CurrentDatabase;
            DataTable dtNetworthCalculator = new DataTable();
            string Message = "";

            // AsONDate goes through Convert.ToDateTime, and the two networth figures go through
            // Convert.ToDecimal. A null figure is therefore sent as 0, and non-numeric text throws
            // FormatException.
            dtNetworthCalculator = objNetworthCalculator.NetworthCalculator(user.LoginName,
                                                                            EncryptionUtility.Decrypt(user.Password),
                                                                            user.DataString,
                                                                            user.FirmNumber,
                                                                            Convert.ToDateTime(vNetworthCalculatorparam.AsONDate),
                                                                            Convert.ToDecimal(vNetworthCalculatorparam.NetworthofCompany),
                                                                            Convert.ToDecimal(vNetworthCalculatorparam.AllowedNetworth),
                                                                            user.FiredFrom,
                                                                            out Message);

            // The table is not checked for rows, so an empty result is returned without a report.
            if (ExceptionFormating.HasError(Message))
                ExceptionFormating.SendException(Message);

            return dtNetworthCalculator;

        }
    }
}
