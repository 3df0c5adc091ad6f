/*
 * Checks pure helpers on the transaction data-access classes: the serial-prefix padding shared by
 * three instruction classes, and the text-to-enum mapping of the automatic and manual bank
 * reconciliation screens. It also checks one database call, which is expected to fail with
 * Oracle's ORA- text.
 */
using DataAccessLayer.Transactions;
using DataAccessLayer.Transactions.BankReconciliation;
using ldNSDLDLL.Class.Transactions.BankReconciliation;
using Xunit;
using System;
using Model;
using Model.Transactions;

namespace DataAccessLayer.Tests
{
    public class TransactionsTests
    {
        [Theory]
        [InlineData(null, "  ")]
        [InlineData("   ", "  ")]
        [InlineData(" A", "A ")]
        [InlineData("AB", "AB")]
        public void GetPerfix_PadsTheSerialNumberPrefixToTwo(string vPerfix, string vExpected)
        {
            // Null or blank input gives two spaces, and a leading space is dropped before padding
            // on the right, so " A" becomes "A "; all three classes must agree.
            Assert.Equal(vExpected, dalPOAInstructionDetails.getPerfix(vPerfix));
            Assert.Equal(vExpected, dalPayInInstruction.getPerfix(vPerfix));
            Assert.Equal(vExpected, dalClientCombinedInstructions.getPerfix(vPerfix));
        }

        [Theory]
        [InlineData("Unreconcilied", APC_AutoBankReconciliation.ReconciliationType.Unrecociled)]
        [InlineData("Reconcilied", APC_AutoBankReconciliation.ReconciliationType.Recociled)]
        [InlineData("All Records", APC_AutoBankReconciliation.ReconciliationType.All)]
        [InlineData("UnReconciled", APC_AutoBankReconciliation.ReconciliationType.All)]
        public void AutoReconciliation_Recotype_ReadsTheAutoScreensChoices(string vChoice, APC_AutoBankReconciliation.ReconciliationType vExpected)
        {
            // The automatic screen spells its choices Unreconcilied and Reconcilied. Any other
            // text, here the manual screen's UnReconciled, falls through to All.
            Assert.Equal(vExpected, new dalAutoReconciliation(TestUsers.Create()).Recotype(vChoice));
        }

        [Theory]
        [InlineData("UnReconciled", APC_ManualBankReconciliation.ReconciliationType.Unrecociled)]
        [InlineData("Reconciled", APC_ManualBankReconciliation.ReconciliationType.Recociled)]
        [InlineData("All", APC_ManualBankReconciliation.ReconciliationType.All)]
        [InlineData("Unreconcilied", APC_ManualBankReconciliation.ReconciliationType.All)]
        public void ManualReconcilation_Recotype_ReadsTheManualScreensChoices(string vChoice, APC_ManualBankReconciliation.ReconciliationType vExpected)
        {
            // The manual screen uses the other spelling, so the automatic screen's Unreconcilied
            // maps to All here; the two Recotype methods are not interchangeable.
            Assert.Equal(vExpected, new dalManualReconcilation(TestUsers.Create()).Recotype(vChoice));
        }

        [Fact]
        public void GetSlipReconciliationDetails_NoServer_RaisesTheProceduresMessage()
        {
            dalSlipReconciliation oDal = new dalSlipReconciliation(TestUsers.Create());

            // The failure surfaces as a CustomException whose message is the Oracle text, not as a
            // raw provider exception.
            CustomException ex = Assert.Throws<CustomException>(() => oDal.getSlipReconciliationDetails(new SlipReconciliationParam { FromDate = DateTime.Today, ToDate = DateTime.Today }));

            Assert.StartsWith("ORA-", ex.Message);
        }
    }
}
