/*
 * Checks dalExport: pending instructions for either account closure type come back as an empty
 * table without failing, so no query is run for them, while exporting scanned DIS images reaches
 * the database and raises its Oracle error as an Error-type CustomException.
 */
using System;
using DataAccessLayer.Files;
using Model;
using Model.Files;
using Model.Settings;
using Xunit;

namespace DataAccessLayer.Tests
{
    public class FilesTests
    {
        [Theory]
        [InlineData(InstructionType.POAAccountClosure)]
        [InlineData(InstructionType.DPAccountClosure)]
        public void GetPendingInstructionList_AccountClosure_IsEmptyWithoutAQuery(InstructionType vInstructionType)
        {
            dalExport oExport = new dalExport(TestUsers.Create());

            Assert.Equal(0, oExport.getPendingInstructionList(new ParametersExportInstruction { instructionType = vInstructionType }).Rows.Count);
        }

        [Fact]
        public void ExportDISScannedImage_NoServer_RaisesTheOracleErrorAsAnError()
        {
            dalExport oExport = new dalExport(TestUsers.Create());

            // Only the slip type and start date are set; the ORA- prefix shows the failure comes
            // from Oracle, not from these parameters.
            CustomException ex = Assert.Throws<CustomException>(() => oExport.ExportDISScannedImage(new modDisExport { cDisType = "LN", dFromDate = new DateTime(2024, 4, 1) }));

            Assert.Equal(ExceptionType.Error, ex.ExceptionType);
            Assert.StartsWith("ORA-", ex.Message);
        }
    }
}
