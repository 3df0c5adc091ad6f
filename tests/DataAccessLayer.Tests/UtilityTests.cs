/*
 * Checks the utility data-access classes: how eighteen report notes map to the header, title and
 * bottom fields, and which inputs are refused, return nothing or raise the database error. The
 * error test expects Oracle's ORA- text, so no database may answer at the test user's data source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccessLayer.Utility;
using Model;
using Model.Settings;
using Model.Utility;
using Xunit;
using DataAccessLayer.Utility.Addon;
using Model.Utility.Addon;

namespace DataAccessLayer.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void NotesStruct_TakesHeaderTitleAndBottomNotesInTheirOrder()
        {
            List<modReportNotes> lstNotes = Enumerable.Range(0, 18).Select(i => new modReportNotes { Note = "N" + i }).ToList();

            // Notes are taken by position in groups of six: indexes 0 to 5 fill the header fields,
            // 6 to 11 the title fields and 12 to 17 the bottom fields.
            dalReportNotes.NotesStruct oNotes = new dalReportNotes.NotesStruct(lstNotes);

            Assert.Equal(new[] { "N0", "N5", "N6", "N11", "N12", "N17" },
                         new[] { oNotes.ICHNOTE1, oNotes.ICHNOTE6, oNotes.ICTNOTE1, oNotes.ICTNOTE6, oNotes.ICBNOTE1, oNotes.ICBNOTE6 });
        }

        [Fact]
        public void UpdateReportNotes_FewerThanEighteenNotes_IsRaisedBeforeAnyCall()
        {
            List<modReportNotes> lstNotes = Enumerable.Range(0, 17).Select(i => new modReportNotes { Note = "N" + i }).ToList();

            // Seventeen notes are one short of the eighteen the struct needs, and the count check
            // raises a Warning rather than an Error.
            CustomException ex = Assert.Throws<CustomException>(() => new dalReportNotes(TestUsers.Create()).UpdateReportNotes(lstNotes));

            Assert.Equal(ExceptionType.Warning, ex.ExceptionType);
        }

        [Fact]
        public void GetPANPOAVerificationDetails_OtherReport_IsNullWithoutACall()
        {
            dalPanPOACrossVerification oDal = new dalPanPOACrossVerification(TestUsers.Create());

            // NomineeRegister is not a report this method serves, so it returns null instead of
            // data.
            Assert.Null(oDal.getPANPOAVerificationDetails(DateTime.Today, DateTime.Today, "1", ReportName.NomineeRegister, "ld"));
        }

        [Fact]
        public void GetPANPOAVerificationDetails_NoServer_RaisesTheLDLinksMessageAsAnError()
        {
            dalPanPOACrossVerification oDal = new dalPanPOACrossVerification(TestUsers.Create());

            // For the IDeAS POA report the database failure is raised as a CustomException of type
            // Error carrying the Oracle text.
            CustomException ex = Assert.Throws<CustomException>(() => oDal.getPANPOAVerificationDetails(DateTime.Today, DateTime.Today, "1", ReportName.IDeASPOAVerification, "ld"));

            Assert.Equal(ExceptionType.Error, ex.ExceptionType);
            Assert.StartsWith("ORA-", ex.Message);
        }

        [Fact]
        public void GetBillNoAndClientBOID_NoFromBillOrClient_AreEmptyWithoutAQuery()
        {
            dalBillDeletion oDal = new dalBillDeletion(TestUsers.Create());

            // With no FromBill or client set, both lookups give an empty table rather than null,
            // so callers can read Rows.Count directly.
            Assert.Equal(0, oDal.getBillNo(new modBillDeletion { ToBill = "12" }).Rows.Count);
            Assert.Equal(0, oDal.getClientBOID(new modBillDeletion()).Rows.Count);
        }
    }
}
