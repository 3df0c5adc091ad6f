using Model.Helper;
using Model.User;

namespace DataAccessLayer.Tests
{
    /// <summary>
    /// A logged-in user as the layer's callers hold one: password encrypted, data source on this machine.
    /// </summary>
    internal static class TestUsers
    {
        public const string PlainPassword = "s3cret";

        public static modUsers Create()
        {
            // The tests rely on no server answering at this data source, so each database call
            // fails with an ORA- message.
            return new modUsers
            {
                DataString = "localhost:1/DPNSDL",
                LoginName = "dpuser",
                Password = EncryptionUtility.Encrypt(PlainPassword),
                FirmNumber = 7
            };
        }
    }
}
