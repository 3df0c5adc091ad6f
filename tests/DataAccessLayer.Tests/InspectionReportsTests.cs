/*
 * Checks that the STPI quarterly report runs one query per quarter asked, four for All and one for
 * a single quarter, by counting the Oracle failures gathered into one AggregateException.
 */
using System;
using System.Linq;
using DataAccessLayer.InspectionReports;
using Model;
using Model.InspectionReports;
using Xunit;

namespace DataAccessLayer.Tests
{
    public class InspectionReportsTests
    {
        [Theory]
        [InlineData("All", 4)]
        [InlineData("October To December", 1)]
        public void GetQuarterlyReport_RunsAQueryPerQuarterAsked(string vQuarter, int vQueries)
        {
            // _Current is static, so the year set here stays set for later tests run in the same
            // process.
            CYLEDOR.User._Current = new CYLEDOR.User { FinancialYear = "2024-2025" };
            dalSTPIQuarterlyReport oReport = new dalSTPIQuarterlyReport(TestUsers.Create());

            AggregateException ex = Assert.Throws<AggregateException>(() => oReport.getQuarterlyReport(new modSTPIQuarterlyReport { CQUARTER = vQuarter }));

            Assert.Equal(vQueries, ex.InnerExceptions.Count);
            Assert.All(ex.InnerExceptions, e => Assert.StartsWith("ORA-", Assert.IsType<CustomException>(e).Message));
        }
    }
}
