/*
 * Checks that the connection string built for the test user carries its password decrypted, with
 * pooling turned off.
 */
using Xunit;

namespace DataAccessLayer.Tests
{
    public class DBConnectionTests
    {
        [Fact]
        public void GetConnectionString_CarriesTheDecryptedPassword()
        {
            string vConnection = DBConnection.getConnectionString(TestUsers.Create());

            Assert.Equal("Data Source=localhost:1/DPNSDL;User Id=dpuser;Password=s3cret;Pooling=FALSE;", vConnection);
        }
    }
}
