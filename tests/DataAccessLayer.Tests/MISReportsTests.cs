using System;
using DataAccessLayer.MISReports;
using Model;
using Model.MISReports;
using Model.Settings;
using Xunit;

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

            CustomException ex = Assert.Throws<CustomException>(() => oDal.getPledgeReport(new modpledgeReport { FromDate = DateTime.Today, ToDate = DateTime.Today }));

            Assert.Equal(ExceptionType.Error, ex.ExceptionType);
            Assert.StartsWith("ORA-", ex.Message);
        }
    }
}
