using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace Model.Helper
{
    /// <summary>
    /// The reversible cipher for the password a logged-in user carries: AES-256 in CBC mode over the
    /// UTF-8 text, a fresh IV written before the cipher text, all in Base64. The key is the SHA-256 of
    /// the installation's own secret, the appSetting EncryptionKey of the calling program's configuration
    /// file; without one, a random key of the running process.
    /// </summary>
    public static class EncryptionUtility
    {
        private static readonly byte[] Key = ConfigurationManager.AppSettings["EncryptionKey"] is string vSecret
            ? SHA256.HashData(Encoding.UTF8.GetBytes(vSecret)) : RandomNumberGenerator.GetBytes(32);

        public static string Encrypt(string vPlainText)
        {
            if (string.IsNullOrEmpty(vPlainText))
                return vPlainText;
            using (Aes oAes = Aes.Create())
            {
                oAes.Key = Key;
                byte[] vCipher = oAes.EncryptCbc(Encoding.UTF8.GetBytes(vPlainText), oAes.IV);
                byte[] vData = new byte[oAes.IV.Length + vCipher.Length];
                oAes.IV.CopyTo(vData, 0);
                vCipher.CopyTo(vData, oAes.IV.Length);
                return Convert.ToBase64String(vData);
            }
        }

        public static string Decrypt(string vCipherText)
        {
            if (string.IsNullOrEmpty(vCipherText))
                return vCipherText;
            byte[] vData = Convert.FromBase64String(vCipherText);
            using (Aes oAes = Aes.Create())
            {
                oAes.Key = Key;
                int vIVLength = oAes.BlockSize / 8;
                return Encoding.UTF8.GetString(oAes.DecryptCbc(vData.AsSpan(vIVLength), vData.AsSpan(0, vIVLength)));
            }
        }
    }
}
