/*
 * Checks DalHelpers with no server reachable: a PAN lookup fails with the Oracle error raised as
 * an Error-type CustomException, a role query for an option it does not know gives a table named
 * Blank without failing, and a DP performance form caption maps to its zoom type, any caption not
 * listed giving ACCOUNT_OPENED.
 */
using Model;
using Model.Settings;
using Xunit;
using static ldNSDLDLL.Class.Reports.MIS.APC_DPPerformance;

namespace DataAccessLayer.Tests
{
    public class DalHelpersTests
    {
        [Fact]
        public void FillClientPanCard_NoServer_RaisesTheOracleErrorAsAnError()
        {
            DalHelpers oDalHelpers = new DalHelpers(TestUsers.Create());

            CustomException ex = Assert.Throws<CustomException>(() => oDalHelpers.FillClientPanCard("ABCDE1234F", null));

            Assert.Equal(ExceptionType.Error, ex.ExceptionType);
            Assert.StartsWith("ORA-", ex.Message);
        }

        [Fact]
        public void CheckRoleOfUser_UnknownOption_IsBlankWithoutAQuery()
        {
            Assert.Equal("Blank", new DalHelpers(TestUsers.Create()).CheckRoleOfUser("No Such Option").TableName);
        }

        [Theory]
        [InlineData("Accounts Closed", DPPerformanceZoomType.ACCOUNT_CLOSED)]
        [InlineData("Inter Depository within Firm", DPPerformanceZoomType.INTER_DEPOSITORY_WITHIN_FIRM)]
        [InlineData("Anything else", DPPerformanceZoomType.ACCOUNT_OPENED)]
        public void GetDPPerformanceZoomType_MapsTheFormsCaption(string vCaption, DPPerformanceZoomType vExpected)
        {
            // getDPPerformanceZoomType is static, so this case needs no user or DalHelpers
            // instance.
            Assert.Equal(vExpected, DalHelpers.getDPPerformanceZoomType(vCaption));
        }
    }
}
