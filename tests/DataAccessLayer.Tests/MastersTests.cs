/*
 * Checks the data-access classes behind the masters screens through their public calls. Each class
 * is built from the shared test user, and the tests pin down what the calls do to their inputs and
 * which errors they raise. Two tests expect a CustomException carrying Oracle's ORA- text, so no
 * database may answer at the test user's data source.
 */
using System;
using CYLEDOR;
using DataAccessLayer.Masters;
using DataAccessLayer.Masters.SetupAcccounts.BoAccounts;
using DataAccessLayer.Masters.Slipbook;
using Model;
using Model.Masters;
using Model.Masters.SetupAccounts.BoAccounts;
using Model.Settings;
using Xunit;

namespace DataAccessLayer.Tests
{
    public class MastersTests
    {
        [Fact]
        public void ClientPasswordMailer_ForNamedClients_TakesTheCompanysWholePeriod()
        {
            // Company._Current is shared static state, and the mailer reads the company end date
            // from it, so it must be set before the call.
            Company._Current = new Company { EndDate = new DateTime(2027, 3, 31) };
            modClientPasswordMailerparam oParam = new modClientPasswordMailerparam
            {
                FromDate = new DateTime(2026, 4, 1),
                ToDate = new DateTime(2026, 4, 30),
                FromClientCode = "IN30000010000001"
            };

            Assert.Throws<CustomException>(() => new dalClientPasswordMailer(TestUsers.Create()).getClPassMailerDetails(oParam));

            // The call fails, yet it has already rewritten the caller's parameter: a named client
            // widens the range to start at default(DateTime) and end at the company's end date.
            Assert.Equal(default(DateTime), oParam.FromDate);
            Assert.Equal(new DateTime(2027, 3, 31), oParam.ToDate);
        }

        [Fact]
        public void SelectedSlipClient_AnUnclosedSlipNumber_IsRejectedBeforeAnyQuery()
        {
            // The leading quote is never closed, so the list is refused by its own check, which
            // gives a fixed message.
            CustomException ex = Assert.Throws<CustomException>(() => new dalSlipbookInward(TestUsers.Create()).getSelectedSlipClient("'AB0000000001"));

            Assert.Equal("Invalid slip number list.", ex.Message);
        }

        [Fact]
        public void DeleteLookupDetails_OnlyAMCExclusionsAreDeleted()
        {
            modLookupDetailsParam oParam = new modLookupDetailsParam { LOOKUPTYPE = Lookuptype.tbldocument, NDOCUMENTCODE = 5 };

            Assert.Equal(string.Empty, new dalLookupDetails(TestUsers.Create()).DeleteDetails(oParam));
        }

        [Fact]
        public void ConfigVoucherSeries_NoServer_RaisesTheProceduresMessageAsAnError()
        {
            CustomException ex = Assert.Throws<CustomException>(() => new dalVoucherSeries(TestUsers.Create()).ConfigVoucherSeries(new modVoucherSeries { action = "Add" }));

            Assert.StartsWith("ORA-", ex.Message);
        }
    }
}
