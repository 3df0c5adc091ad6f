/*
 * Checks DALBase built for a test user: its branch filter names each of the user's branches on the
 * table's Cbranchcode, joined by or, and is empty when there are none; building it leaves the
 * user's password encrypted yet still decryptable to the plain one.
 */
using System.Linq;
using Model.Helper;
using Model.User;
using Xunit;

namespace DataAccessLayer.Tests
{
    public class DALBaseTests
    {
        [Theory]
        [InlineData(null, "")]
        [InlineData(new string[0], "")]
        [InlineData(new[] { "B1" }, " and (tblclmast.Cbranchcode='B1') ")]
        [InlineData(new[] { "B1", "B2", "B3" }, " and (tblclmast.Cbranchcode='B1' or tblclmast.Cbranchcode='B2' or tblclmast.Cbranchcode='B3' ) ")]
        public void GetBranchQuery_LimitsToTheUsersBranches(string[] vBranches, string vExpected)
        {
            modUsers oUser = TestUsers.Create();
            // A null list and an empty one both give no filter at all, not an empty pair of
            // brackets.
            oUser.UserBranchList = vBranches?.ToList();

            Assert.Equal(vExpected, new DALBase(oUser).GetBranchQuery("tblclmast"));
        }

        [Fact]
        public void Constructor_LeavesThePasswordEncrypted()
        {
            modUsers oUser = TestUsers.Create();

            DALBase oDALBase = new DALBase(oUser);

            Assert.NotNull(oDALBase.CurrentDatabase);
            Assert.NotEqual(TestUsers.PlainPassword, oUser.Password);
            Assert.Equal(TestUsers.PlainPassword, EncryptionUtility.Decrypt(oUser.Password));
        }
    }
}
