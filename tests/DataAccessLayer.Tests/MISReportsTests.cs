/*
 * Checks MIS report data classes with no server reachable: CheckIfAlphabet is true for a string of
 * digits and false for letters, a mix such as 12a or an empty string; the pledge report raises the
 * Oracle error as an Error-type CustomException; and eight other reports each raise a
 * CustomException carrying the Oracle message.
 */
using System;
using DataAccessLayer.MISReports;
using Model;
using Model.MISReports;
using Model.Settings;
using Xunit;
using DataAccessLayer.MISReports.Register;
using Model.MISReports.Register;

namespace DataAccessLayer.Tests
{
    public class MISReportsTests
    {
        [Theory]
        [InlineData("500", true)]
        [InlineData("Above", false)]
        [InlineData("12a", false)]
        [InlineData("", false)]
        public void CheckIfAlphabet_IsTrueOnlyForDigits(string vValue, bool vExpected)
        {
            Assert.Equal(vExpected, new dalBillAnalysis(TestUsers.Create()).CheckIfAlphabet(vValue));
        }

        [Fact]
        public void GetPledgeReport_NoServer_RaisesTheProceduresMessageAsAnError()
        {
            dalPledgeReport oDal = new dalPledgeReport(TestUsers.Create());

            // Only the date range is set, both today; the ORA- prefix shows the failure comes from
            // Oracle.
            CustomException ex = Assert.Throws<CustomException>(() => oDal.getPledgeReport(new modpledgeReport { FromDate = DateTime.Today, ToDate = DateTime.Today }));

            Assert.Equal(ExceptionType.Error, ex.ExceptionType);
            Assert.StartsWith("ORA-", ex.Message);
        }

        [Fact]
        public void Reports_NoServer_RaiseTheProceduresMessage()
        {
            DateTime vToday = DateTime.Today;
            // Each report call is wrapped in a Func so Assert.Throws can run it; the parameters
            // set little beyond dates, and the ORA- message shows each call still reaches the
            // database.
            Func<object>[] vReports =
            {
                () => new dalLedgerRegister(TestUsers.Create()).getLedgerRegister(new LedgerRegisterParam { FromDate = vToday, ToDate = vToday }),
                () => new dalFileImportExportReport(TestUsers.Create()).getFileImportReportData(new modFileImportExportReport { DFROMDATE = vToday, DTODATE = vToday }),
                () => new dalMakerChekerInstruction(TestUsers.Create()).getMakerChekerReportDetails(new modMakerChekerReportParam { CINSTRUCTIONTYPE = "ALL", CSTATUS = "ALL" }),
                () => new dalClientChargesBifurcation(TestUsers.Create()).getClientChargesBifurcation(new ClientChargesBifurcationParam { FromDate = vToday, ToDate = vToday }),
                () => new dalServiceTaxRegister(TestUsers.Create()).getServiceTaxRegister(vToday, vToday, "S"),
                () => new dalTransactionValuation(TestUsers.Create()).getTransactionValuation(new TransactionValuationParam { FromDate = vToday, ToDate = vToday }),
                () => new dalTransactionBreakup(TestUsers.Create()).getTransactionBreakup(new TransactionBreakupParam { FromDate = vToday, ToDate = vToday }),
                () => new dalAccountOpening(TestUsers.Create()).getAccountOpening(new modAccountOpeningChargesParam { ReportName = ReportName.Acc_Opening_Charges, FromDate = vToday, ToDate = vToday })
            };

            // Unlike the pledge test, only the message is checked here, not the exception type.
            foreach (Func<object> vReport in vReports)
                Assert.StartsWith("ORA-", Assert.Throws<CustomException>(vReport).Message);
        }
    }
}
