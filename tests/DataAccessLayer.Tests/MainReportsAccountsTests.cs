/*
 * Checks report data classes under MainReports with no server reachable. The journal register maps
 * the form's numeric filter to a JournalRegisterType: 1 to SingleSided, 4 to OpeningEntries and 7
 * to All. The bill summary, given the SLIP report name, fails with Records Not Found rather than
 * an Oracle error. The branch master report raises the Oracle error as an Error-type
 * CustomException, and ten more report calls each raise a CustomException with the Oracle message.
 */
using DataAccessLayer.MainReports;
using DataAccessLayer.MainReports.BillSummary;
using Model;
using Model.MainReports.BillSummary;
using Model.MainReports.Masters;
using Model.Settings;
using Xunit;
using static ldNSDLDLL.Class.Reports.APC_JournalRegister;
using System;
using DataAccessLayer.MainReports.ClientWiseDetails;
using DataAccessLayer.MainReports.HoldingStatment;
using DataAccessLayer.MainReports.SlipReconciliation;
using Model.MainReports;
using Model.MainReports.HoldingStatment;
using Model.MainReports.SlipReconciliation;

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
            // Only three filter values are checked; getJVFilter is an instance method, so it needs
            // a user, yet it returns with no server, so its mapping does not touch the database.
            Assert.Equal(vExpected, new dalJournalRegister(TestUsers.Create()).getJVFilter(vFilter));
        }

        [Fact]
        public void GetBillSummary_NotABillSummaryReport_IsRecordsNotFoundWithoutAQuery()
        {
            dalBillSummaryDetails oBillSummary = new dalBillSummaryDetails(TestUsers.Create());
            // SLIP is a report name outside the bill summary's, so the method stops with Records
            // Not Found before any Oracle error could arise.
            modBillSummaryCriteria oCriteria = new modBillSummaryCriteria { ReportNameProp = ReportName.SLIP };

            CustomException ex = Assert.Throws<CustomException>(() => oBillSummary.getBillSummary(oCriteria));

            // Only the message is compared here, not the exception type as in the branch test.
            Assert.Equal("Records Not Found", ex.Message);
        }

        [Fact]
        public void GetBranchDetails_NoServer_RaisesTheProceduresMessageAsAnError()
        {
            dalBranchMasterReport oReport = new dalBranchMasterReport(TestUsers.Create());

            // An empty criteria object still reaches the database, as the Oracle prefix on the
            // message shows.
            CustomException ex = Assert.Throws<CustomException>(() => oReport.getBranchDetails(new modBranchMasterReport()));

            Assert.Equal(ExceptionType.Error, ex.ExceptionType);
            Assert.StartsWith("ORA-", ex.Message);
        }

        [Fact]
        public void Reports_NoServer_RaiseTheProceduresMessage()
        {
            DateTime vToday = DateTime.Today;
            // dalHoldingStatment and dalSlipPending each appear twice, with two different methods;
            // every call builds its own instance.
            Func<object>[] vReports =
            {
                () => new dalHoldingStatment(TestUsers.Create()).getBranchWiseHolding(new HoldingStatementParam { FromDate = vToday, ToDate = vToday }),
                () => new dalHoldingStatment(TestUsers.Create()).getFamilyWiseHolding(new HoldingStatementParam { FromDate = vToday, ToDate = vToday }),
                () => new dalHoldingTypeWise(TestUsers.Create()).getHoldingTypeDetails(new HoldingTypeWiseParam { DHOLDINGDATE = vToday }),
                () => new dalFinancialSummary(TestUsers.Create()).getFinancialSummary(new modFinancialSummaryParam { FromDate = vToday, ToDate = vToday }),
                () => new dalSlipPending(TestUsers.Create()).getSlipPendingDetails(new SlipPendingParam { FromDate = vToday }),
                () => new dalSlipPending(TestUsers.Create()).getSlipPendingZoomDetails(new SlipPendingParam { FromDate = vToday }),
                () => new dalSlipReconciliationDetail(TestUsers.Create()).getSlipReconciliationDetails(new SlipReconciliationDetailParam { FromDate = vToday, ToDate = vToday }),
                () => new dalSlipReconciliationSummary(TestUsers.Create()).getSlipReconciliationSummarys(new SlipReconciliationSummaryParam { FromDate = vToday, ToDate = vToday }),
                () => new dalBranchMasterReport(TestUsers.Create()).getClientDetails(new modBranchMasterReport()),
                () => new dalPledgeInfo(TestUsers.Create()).getPledgeInformation(new modPledgeInfoCriteria { ReportNameType = ReportName.PLEDGE_INFORMATION, FromDate = vToday, ToDate = vToday })
            };

            foreach (Func<object> vReport in vReports)
                Assert.StartsWith("ORA-", Assert.Throws<CustomException>(vReport).Message);
        }
    }
}
