/*
 * Checks how data-access classes behave when no database server can be reached, and how each one
 * reports the failure. Depending on the class, the failure shows up as a null result, a
 * -999-prefixed error string, a refused login with its reason in an out parameter, or a thrown
 * CustomException. The last test instead checks that a FirstWebAppContext keeps the connection of
 * the options handed to it.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Model.MainReports;
using Model.Settings;
using Xunit;
using Model;

namespace DataAccessLayer.Tests
{
    public class RootDalsTests
    {
        [Fact]
        public void GetSingleRecord_ReportWithoutALookup_IsNullWithoutAQuery()
        {
            // SLIP is expected to return null without any query being made, so no server is needed
            // for this call.
            Assert.Null(new dalStaticData(TestUsers.Create()).getSingleRecord(ReportName.SLIP, new Dictionary<string, object>()));
        }

        [Fact]
        public void CheckHolding_NoServer_ReturnsTheErrorBehindMinus999()
        {
            HoldingReportParam vParam = new HoldingReportParam { FromDate = new DateTime(2024, 3, 31), FromClientCode = "IN300001", ToClientCode = "IN300002" };

            // The provider's error text follows the -999 marker directly, with no separator.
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
            // A refused login leaves the branch list null rather than empty.
            Assert.Null(vUserBranchList);
        }

        [Fact]
        public void MasterSaves_NoServer_RaiseTheProceduresMessageAsAnError()
        {
            // Wrapping each save in a delegate lets one assertion check that every save throws
            // instead of returning a status.
            Func<object>[] vSaves =
            {
                () => new dalSubFamilyMaster(TestUsers.Create()).ConfigSubFamilyMaster("Add", "SF01", "Sub family", "F01", "", "", "", "", "", "", ""),
                () => new dalRemissierMaster(TestUsers.Create()).SetRemissierMaster("Add", "R01", "Remissier", "", "", ""),
                () => new dalCourierMaster(TestUsers.Create()).ConfigCourierMaster("Add", "C01", "Courier", "", "", "", "", "", "", "", "", "", "", "", "", ""),
                () => new dalHolidayMaster(TestUsers.Create()).ConfigHolidayMaster("Add", "2024-2025", "01/05/2024", "Holiday")
            };

            foreach (Func<object> vSave in vSaves)
                Assert.StartsWith("ORA-", Assert.Throws<CustomException>(vSave).Message);
        }

        [Fact]
        public void FirstWebAppContext_HandedOptions_KeepsTheirServer()
        {
            DbContextOptions vOptions = new DbContextOptionsBuilder().UseSqlServer("Server=localhost;Database=FirstWebAppDatabase").Options;

            using (FirstWebAppContext vContext = new FirstWebAppContext(vOptions))
                Assert.StartsWith("Data Source=localhost;", vContext.Database.GetConnectionString());
        }
    }
}
