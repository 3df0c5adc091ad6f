using DataAccessLayer.MainReports;
using DataAccessLayer.MainReports.BillSummary;
using Model;
using Model.MainReports.BillSummary;
using Model.MainReports.Masters;
using Model.Settings;
using Xunit;
using static ldNSDLDLL.Class.Reports.APC_JournalRegister;

namespace DataAccessLayer.Tests
{
    public class MainReportsAccountsTests
    {
        [Theory]
        [InlineData(1, JournalRegisterType.SingleSided)]
        [InlineData(4, JournalRegisterType.OpeningEntries)]
        [InlineData(7, JournalRegisterType.All)]
        public void GetJVFilter_MapsTheFormsFilter(int vFilter, JournalRegisterType vExpected)
        {
            Assert.Equal(vExpected, new dalJournalRegister(TestUsers.Create()).getJVFilter(vFilter));
        }

        [Fact]
        public void GetBillSummary_NotABillSummaryReport_IsRecordsNotFoundWithoutAQuery()
        {
            dalBillSummaryDetails oBillSummary = new dalBillSummaryDetails(TestUsers.Create());
            modBillSummaryCriteria oCriteria = new modBillSummaryCriteria { ReportNameProp = ReportName.SLIP };

            CustomException ex = Assert.Throws<CustomException>(() => oBillSummary.getBillSummary(oCriteria));

            Assert.Equal("Records Not Found", ex.Message);
        }

        [Fact]
        public void GetBranchDetails_NoServer_RaisesTheProceduresMessageAsAnError()
        {
            dalBranchMasterReport oReport = new dalBranchMasterReport(TestUsers.Create());

            CustomException ex = Assert.Throws<CustomException>(() => oReport.getBranchDetails(new modBranchMasterReport()));

            Assert.Equal(ExceptionType.Error, ex.ExceptionType);
            Assert.StartsWith("ORA-", ex.Message);
        }
    }
}
