/*
 * Extension that UTF-8 encodes a string, encrypts it with the given provider and returns Base64. A
 * null string is encrypted as an empty one.
 */
using System.Text;

namespace QuanoLin.Mobile.Entities.Cryptography
{
    public static class CryptoProviderHelper
    {
        public static string EncryptText(this ICryptoProvider self, string plainText)
        {
            return System.Convert.ToBase64String(self.Encrypt(Encoding.UTF8.GetBytes(plainText ?? string.Empty)));
        }
    }
}
