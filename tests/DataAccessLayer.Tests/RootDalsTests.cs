using System;
using System.Collections.Generic;
using Model.MainReports;
using Model.Settings;
using Xunit;

namespace DataAccessLayer.Tests
{
    public class RootDalsTests
    {
        [Fact]
        public void GetSingleRecord_ReportWithoutALookup_IsNullWithoutAQuery()
        {
            Assert.Null(new dalStaticData(TestUsers.Create()).getSingleRecord(ReportName.SLIP, new Dictionary<string, object>()));
        }

        [Fact]
        public void CheckHolding_NoServer_ReturnsTheErrorBehindMinus999()
        {
            HoldingReportParam vParam = new HoldingReportParam { FromDate = new DateTime(2024, 3, 31), FromClientCode = "IN300001", ToClientCode = "IN300002" };

            Assert.StartsWith("-999ORA-", new dalHolding(TestUsers.Create()).CheckHolding(vParam));
        }

        [Fact]
        public void GetCheckLogin_NoServer_RefusesWithTheReason()
        {
            bool vIsViewOnlyBranch, vIsBranchLogin, vIsShowSignature;
            string[] vUserBranchList;
            string vError;
            int vExpiryDays;

            bool vResult = new dalLogin(TestUsers.Create()).getCheckLogin(out vIsViewOnlyBranch, out vIsBranchLogin, out vUserBranchList, out vError,
                                                                          out vExpiryDays, out vIsShowSignature);

            Assert.False(vResult);
            Assert.StartsWith("ORA-", vError);
            Assert.Null(vUserBranchList);
        }
    }
}
