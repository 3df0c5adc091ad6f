/*
 * Routes a report request to one of two database report components by ReportName. NomineeRegister
 * uses APC_NomineeRegister with a date range, branch code and client filters. Any other report
 * name uses APC_OpeningBalance with client filters and the user's financial year. Both run on
 * CurrentDatabase with the user's login, decrypted password, data string and firm number, and
 * share one pMessage that is checked once after either branch.
 */
using System;
using System.Data;

using Model.MainReports.Masters;
using Model.Settings;
using ldNSDLDLL.Class.Reports;
using Model.User;
using Model.MainReports;

namespace DataAccessLayer.MainReports.Masters
{
    public class dalNomineeReport : DALBase
    {
        public dalNomineeReport(modUsers oUser)
            : base(oUser)
        {
        }

        public DataTable getNomineeRegisterDetails(modNomineeReportParam NomineeReportParam)
        {
            // This empty table is replaced by whichever component runs.
            DataTable dtblNomineeRegister = new DataTable();

            string pMessage = string.Empty;

            if (NomineeReportParam.ReportName == ReportName.NomineeRegister)
            {

                APC_NomineeRegister oAPC_NomineeRegister = new APC_NomineeRegister();
                oAPC_NomineeRegister.OraConnection = CurrentDatabase;

                // A null FromDate or ToDate becomes DateTime.MinValue through Convert.ToDateTime.
                dtblNomineeRegister = oAPC_NomineeRegister.NomineeRegister(user.LoginName,
                    Model.Helper.EncryptionUtility.Decrypt(user.Password),
                    user.DataString,
                    user.FirmNumber,
                    Convert.ToDateTime(NomineeReportParam.FromDate),
                    Convert.ToDateTime(NomineeReportParam.ToDate),
                    NomineeReportParam.BranchCode,
                    NomineeReportParam.FromClientCode,
                    NomineeReportParam.ToClientCode,
                    NomineeReportParam.FromClientName,
                    NomineeReportParam.ToClientName,
                    NomineeReportParam.UDSClients,
                    user.FiredFrom,
                    ref pMessage);
            }
            else
            {

                // This branch passes no dates or branch code; the user's FinancialYear is sent
                // instead.
                APC_OpeningBalance obala = new APC_OpeningBalance();
                obala.OraConnection = CurrentDatabase;

                dtblNomineeRegister = obala.OpeningBalance(user.LoginName,
                                                          Model.Helper.EncryptionUtility.Decrypt(user.Password),
                                                          user.DataString,
                                                          user.FirmNumber,
                                                          NomineeReportParam.FromClientCode,
                                                          NomineeReportParam.ToClientCode,
                                                          NomineeReportParam.FromClientName,
                                                          NomineeReportParam.ToClientName,
                                                          NomineeReportParam.UDSClients,
                                                          user.FinancialYear,
                                                          user.FiredFrom,
                                                          ref pMessage);
            }
            // Either component's message goes through the same HasError check before the table is
            // returned.
            if (Model.ExceptionFormating.HasError(pMessage))
                Model.ExceptionFormating.SendException(pMessage);

            return dtblNomineeRegister;
        }
    }
}
