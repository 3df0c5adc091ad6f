/*
 * Checks two master report queries. Account opening's client master, given a client code range or
 * a name range, clears the opening period's dates on the parameter object passed in, and keeps
 * them when neither range is set. Stop cheque details refuse a slip-number range that is not all
 * digits with a Warning before reaching the database.
 */
using System;
using DataAccessLayer.MainReports.Letters;
using DataAccessLayer.MainReports.Masters.Chequebook;
using Model;
using Model.MainReports.Letters;
using Model.MainReports.Masters.Chequebook;
using Model.Settings;
using Xunit;

namespace DataAccessLayer.Tests
{
    public class MainReportsLettersMastersTests
    {
        [Theory]
        [InlineData("1201090000000011", "1201090000000099", null, null, true)]
        [InlineData(null, null, "A", "M", true)]
        [InlineData(null, null, null, null, false)]
        public void AccountOpeningClientMaster_AClientOrNameRangeOverridesTheOpeningPeriod(string vFromClient, string vToClient, string vFromName, string vToName, bool vPeriodCleared)
        {
            AccountOpeningParam oParam = new AccountOpeningParam
            {
                FromClientCode = vFromClient,
                ToClientCode = vToClient,
                FromName = vFromName,
                ToName = vToName,
                FromDate = new DateTime(2024, 4, 1),
                ToDate = new DateTime(2025, 3, 31)
            };

            CustomException ex = Assert.Throws<CustomException>(() => new dalAccountOpening(TestUsers.Create()).ClientMaster(oParam, true));

            Assert.StartsWith("ORA-", ex.Message);
            // The dates are read after the call has thrown, so they are changed on the caller's
            // object even when the query fails.
            Assert.Equal(vPeriodCleared, oParam.FromDate == null);
            Assert.Equal(vPeriodCleared, oParam.ToDate == null);
        }

        [Fact]
        public void StopChequeDetails_SlipNumbersThatAreNotNumbers_AreRefusedBeforeAnyQuery()
        {
            // 2OO is written with the letter O, not zero, so the upper bound is not a number.
            StopChequeParam oParam = new StopChequeParam
            {
                FromDate = new DateTime(2024, 4, 1),
                ToDate = new DateTime(2025, 3, 31),
                FromRtaIsinDrnCode = "100",
                ToRtaIsinDrnCode = "2OO"
            };

            CustomException ex = Assert.Throws<CustomException>(() => new dalStopCheque(TestUsers.Create()).getStopChequeDetails(oParam));

            Assert.Equal(ExceptionType.Warning, ex.ExceptionType);
            Assert.DoesNotContain("ORA-", ex.Message);
        }
    }
}
